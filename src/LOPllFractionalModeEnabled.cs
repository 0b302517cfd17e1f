using System.ComponentModel;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Specifies whether Pll fractional mode is enabled.
    /// </summary>
    public enum LOPllFractionalModeEnabled
    {
        /// <summary>
        /// Sets the device to use the internal integer reference frequency to control phase lock loop.
        /// </summary>
        [Description("Disables LO Pll Fractional Mode")]
        Disabled,

        /// <summary>
        /// Sets the device to use the internal fractional reference frequency to control phase lock loop.
        /// </summary>
        [Description("Enables LO Pll Fractional Mode.")]
        Enabled
    }
}
