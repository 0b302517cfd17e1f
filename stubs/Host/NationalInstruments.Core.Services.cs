// Stand-in for the host's core services (namespace NationalInstruments.Core): the usage log and the nine grid images,
// only what the RF signal generator plug-in calls.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Resources;

namespace NationalInstruments.Core
{
    /// <summary>One usage event, exactly as it was given to the log.</summary>
    public sealed record LoggedUsage(string Key, IDictionary<string, object> Attributes, string Uid);

    /// <summary>The usage log: keeps every usage it is given, in order, for the host to read.</summary>
    public sealed class CoreEventSource
    {
        /// <summary>A queue, because usages may be logged from more than one thread.</summary>
        private readonly ConcurrentQueue<LoggedUsage> _usages = new ConcurrentQueue<LoggedUsage>();

        private CoreEventSource()
        {
        }

        /// <summary>The process's usage log.</summary>
        public static CoreEventSource Log { get; } = new CoreEventSource();

        /// <summary>The usages logged so far, oldest first.</summary>
        public IReadOnlyCollection<LoggedUsage> Usages => _usages;

        /// <summary>
        /// Keeps one usage. The uid is kept as given and never decoded.
        /// </summary>
        public void LogUsage(string key, IDictionary<string, object> attributes, string uid)
        {
            _usages.Enqueue(new LoggedUsage(key, attributes, uid));
        }
    }

    /// <summary>A nine grid image loaded from a resource.</summary>
    public sealed class NineGridData
    {
        private NineGridData(Uri source)
        {
            Source = source;
        }

        /// <summary>The resource the image was loaded from.</summary>
        public Uri Source { get; }

        public HorizontalAlignment HorizontalAlignment { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }

        /// <summary>
        /// Loads the image at <paramref name="uri"/>; null when the resource cannot be opened.
        /// </summary>
        public static NineGridData FromUri(Uri uri)
        {
            StreamResourceInfo info;
            try
            {
                info = Application.GetResourceStream(uri);
            }
            catch (IOException)
            {
                return null;
            }

            if (info == null)
            {
                return null;
            }

            info.Stream.Dispose();
            return new NineGridData(uri);
        }
    }
}
