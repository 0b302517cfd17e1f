// Stand-in for the host's core library (namespace NationalInstruments.Core): only what the RF signal generator plug-in calls.
using System;
using System.ComponentModel.Composition;
using NationalInstruments.InstrumentFramework;

namespace NationalInstruments.Core
{
    /// <summary>Whether the user may change an attribute.</summary>
    public enum AttributeAccess
    {
        ReadWrite,
        ReadOnly
    }

    /// <summary>The file types a waveform can be loaded from.</summary>
    public enum WaveformFileType
    {
        Tdms
    }

    /// <summary>The panel's view of a string attribute.</summary>
    public interface IStringViewModelAttribute : IViewModelAttribute
    {
    }

    public static class CommandExtensions
    {
        /// <summary>Asks every command whether it can execute now.</summary>
        public static void InvalidateRequerySuggested() => System.Windows.Input.CommandManager.InvalidateRequerySuggested();
    }

    /// <summary>How one value of an enum attribute is shown.</summary>
    public class EnumValueInformation : IEnumValueInformation
    {
        public bool Enabled { get; set; }

        public string ValueAsString { get; set; }
    }

    public static class ExceptionHelper
    {
        /// <summary>Every exception but those the process cannot recover from may be caught.</summary>
        public static bool ShouldExceptionBeCaught(Exception exception)
            => !(exception is OutOfMemoryException || exception is StackOverflowException || exception is AccessViolationException);
    }

    /// <summary>Marks a class that provides feature toggles.</summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExportFeatureTogglesAttribute : ExportAttribute
    {
        public ExportFeatureTogglesAttribute()
            : base(typeof(object))
        {
        }
    }

    /// <summary>Lists a feature toggle in the host's settings.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ExposeFeatureToggleAttribute : Attribute
    {
        public ExposeFeatureToggleAttribute(string category, string description, string name)
        {
        }
    }

    /// <summary>
    /// A feature toggle's state: off unless the process's setting of the toggle's name
    /// (an AppContext switch or an environment variable) is "true".
    /// </summary>
    public sealed class FeatureToggleValueCache
    {
        private readonly string _name;

        public FeatureToggleValueCache(string name)
        {
            _name = name;
        }

        public bool IsEnabled
            => (AppContext.TryGetSwitch(_name, out var enabled) && enabled)
               || string.Equals(Environment.GetEnvironmentVariable(_name), "true", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>Base of the classes that provide feature toggles.</summary>
    public abstract class FeatureTogglesProvider<T>
    {
        protected static FeatureToggleValueCache CreateFeatureToggleValueCache(string name) => new FeatureToggleValueCache(name);
    }
}
