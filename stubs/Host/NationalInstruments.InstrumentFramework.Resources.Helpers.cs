// Stand-in for the instrument host framework's resource helpers (namespace NationalInstruments.InstrumentFramework):
// only what the RF signal generator plug-in's image classes call.
using System;

namespace NationalInstruments.InstrumentFramework
{
    public static class ResourceHelpers
    {
        /// <summary>
        /// Makes the pack URI of a WPF resource of the assembly that defines <paramref name="type"/>.
        /// </summary>
        /// <param name="type">A type of the assembly that holds the resource.</param>
        /// <param name="path">The resource's path in that assembly, such as "resources/images/icon.png".</param>
        public static Uri MakeResourceUri(Type type, string path)
            => new Uri($"pack://application:,,,/{type.Assembly.GetName().Name};component/{path}", UriKind.Absolute);
    }
}
