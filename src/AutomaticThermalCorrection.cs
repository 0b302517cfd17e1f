using System.ComponentModel;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Specifies whether thermal correction should be enabled.
    /// </summary>
    public enum AutomaticThermalCorrection
    {
        /// <summary>
        /// Automatic thermal correction will be disabled.
        /// </summary>
        [Description("Automatic thermal correction disabled.")]
        Disabled = 0,

        /// <summary>
        /// Automatic thermal correction will be enabled.
        /// </summary>
        [Description("Automatic thermal correction enabled.")]
        Enabled = 1
    }
}
