using System.ComponentModel;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Specifies whether the event is exported when the pulse modulator signal input is high or low.
    /// </summary>
    /// <seealso cref="LocalizedEnum"/>
    public enum ExportedPulseModulationEventActiveLevel
    {
        /// <summary>
        /// Specifies to export the event when the pulse modulator signal input is high.
        /// </summary>
        [Description("Exports the event when the pulse modulator signal input is high.")]
        ActiveHigh,

        /// <summary>
        /// Specifies to export the event when the pulse modulator signal input is low.
        /// </summary>
        [Description("Exports the event when the pulse modulator signal input is low.")]
        ActiveLow
    }
}
