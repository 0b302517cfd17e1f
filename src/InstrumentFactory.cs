using NationalInstruments.InstrumentFramework.Plugins;
using NationalInstruments.InstrumentFramework.RFSigGen.Internal;
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;
using System.ComponentModel.Composition;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Instrument Factory attribute
    /// </summary>
    [ExportInstrumentFactory(InstrumentFactory.UnlocalizedInstrumentName, //name
                typeof(Strings), //resourceStringTable type
                "RFSigGen", // instrumentName Key
                "RFSigGenDescription", // instrumentDescriptionKey
                RootCategory.RFOutput, // root categorization
                typeof(NineGridImages), // nine grid Image Resources
                NineGridImages.RFSigGen_16x16Source, // nine grid Small Icon Resource
                NineGridImages.RFSigGen_255x100Source, // nine grid Large Icon Resource
                RelativeImportance = InstrumentFactory.RelativeImportance,
                PanelPresentation = PanelPresentation.FloatingAndDocked,
                ExpansionSupportType = ExpansionSupportType.NonExpandable
                )]
    public sealed class InstrumentFactory : IInstrumentFactory
    {
        /// <summary>
        /// Instrument's name.
        /// </summary>
        public const string UnlocalizedInstrumentName = "NationalInstruments.InstrumentFramework.RFSigGen";
        /// <summary>
        /// Must equal the RelativeImportance given in the ExportInstrumentFactory attribute above.
        /// Both document types also use this constant as their Relevance.
        /// </summary>
        public const double RelativeImportance = 0.1435;

        /// <summary>
        /// Creates an instance of the RFSigGen instrument.
        /// </summary>
        /// <param name="parameters">Instrument's parameters.</param>
        public IInstrument CreateInstrument(InstrumentConstructorParameters parameters)
        {
            // Each call builds a new instrument. Instances are not shared.
            return new Internal.Instrument(parameters);
        }
    }
}
