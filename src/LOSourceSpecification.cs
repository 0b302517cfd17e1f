using System.ComponentModel;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// The LOSourceSpecification enumeration defines the selection methods used in RF signal generator
    /// for selecting different LO sources.
    /// </summary>
    /// <seealso cref="LocalizedEnum"/>
    public enum LOSourceSpecification
    {
        /// <summary>
        /// All LO share the same LO source.
        /// </summary>
        [Description("All LO share the same LO source.")]
        AllLOs = 0,

        /// <summary>
        /// Setting is specified separately for each LO that the source can configure.
        /// </summary>
        [Description("Setting is specified separately for each LO that the source can configure.")]
        IndependentPerLO = 1
    }
}
