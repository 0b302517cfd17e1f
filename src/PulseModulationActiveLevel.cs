using System.ComponentModel;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Specifies whether the RF output is active when the pulse modulator signal input is high or low.
    /// </summary>
    /// <seealso cref="LocalizedEnum"/>
    public enum PulseModulationActiveLevel
    {
        /// <summary>
        /// Specifies to generate the RF output when the pulse modulator signal input is high.
        /// </summary>
        [Description("Generate when the pulse modulator signal input is high.")]
        ActiveHigh,

        /// <summary>
        /// Specifies to generate the RF output when the pulse modulator signal input is low.
        /// </summary>
        [Description("Generate when the pulse modulator signal input is low.")]
        ActiveLow
    }
}
