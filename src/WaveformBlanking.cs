using System.ComponentModel;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Specifies whether blanking is enabled or disabled.
    /// </summary>
    /// <seealso cref="LocalizedEnum"/>
    public enum WaveformBlanking
    {
        /// <summary>
        /// Blanking is disabled.
        /// </summary>
        [Description("Disable")]
        Disabled,

        /// <summary>
        /// Blanking is enabled.
        /// </summary>
        [Description("Enable")]
        Enabled
    }
}
