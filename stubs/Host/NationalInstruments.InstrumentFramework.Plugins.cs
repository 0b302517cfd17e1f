// Stand-in for the instrument host framework's plug-in registration (namespace NationalInstruments.InstrumentFramework.Plugins):
// only what the RF signal generator plug-in's instrument factory names.
using System;
using System.ComponentModel.Composition;

namespace NationalInstruments.InstrumentFramework.Plugins
{
    /// <summary>Where the host lists an instrument.</summary>
    public enum RootCategory
    {
        RFOutput
    }

    /// <summary>How the host may show an instrument's panel.</summary>
    public enum PanelPresentation
    {
        FloatingAndDocked
    }

    /// <summary>Whether an instrument's panel can be expanded.</summary>
    public enum ExpansionSupportType
    {
        NonExpandable
    }

    /// <summary>Creates an instrument for the host.</summary>
    public interface IInstrumentFactory
    {
        IInstrument CreateInstrument(InstrumentConstructorParameters parameters);
    }

    /// <summary>
    /// Exports an instrument factory; keeps the values the host reads without creating the factory:
    /// where the instrument's name and description strings are, and its icons.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ExportInstrumentFactoryAttribute : ExportAttribute
    {
        public ExportInstrumentFactoryAttribute(string name, Type resourceStringTableType, string instrumentNameKey,
            string instrumentDescriptionKey, RootCategory rootCategory, Type nineGridImageResourceType,
            string nineGridSmallIconResource, string nineGridLargeIconResource)
            : base(typeof(IInstrumentFactory))
        {
            ResourceStringTableType = resourceStringTableType;
            InstrumentNameKey = instrumentNameKey;
            InstrumentDescriptionKey = instrumentDescriptionKey;
            NineGridImageResourceType = nineGridImageResourceType;
            NineGridSmallIconResource = nineGridSmallIconResource;
            NineGridLargeIconResource = nineGridLargeIconResource;
        }

        /// <summary>The resource table in which the name and description keys are looked up.</summary>
        public Type ResourceStringTableType { get; }

        public string InstrumentNameKey { get; }

        public string InstrumentDescriptionKey { get; }

        /// <summary>A type of the assembly that holds the nine grid icons.</summary>
        public Type NineGridImageResourceType { get; }

        /// <summary>Path of the small icon, relative to its assembly.</summary>
        public string NineGridSmallIconResource { get; }

        /// <summary>Path of the large icon, relative to its assembly.</summary>
        public string NineGridLargeIconResource { get; }

        public double RelativeImportance { get; set; }

        public PanelPresentation PanelPresentation { get; set; }

        public ExpansionSupportType ExpansionSupportType { get; set; }
    }
}
