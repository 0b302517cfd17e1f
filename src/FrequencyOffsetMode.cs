using System.ComponentModel;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Specifies how the Upconverter Frequency Offset should be determined.
    /// </summary>
    public enum FrequencyOffsetMode
    {
        /// <summary>
        /// The IF frequency is determined by the RF device automatically after the Upconverter Center Frequency is configured.
        /// </summary>
        [Description("Automatically determine IF frequency based on Upconverter Center Frequency.")]
        Automatic = 0,

        /// <summary>
        /// The IF is enabled, and the frequency of the IF is determined by the RF device.
        /// </summary>
        [Description("Automatically determine IF frequency, use IF path to produce output.")]
        Enabled = 1,

        ///<summary>
        /// The IF is enabled, and the frequency of the IF is defined by the user.
        ///</summary>
        [Description("User defined IF frequency, use IF path to produce output.")]
        UserDefined = 2
    }
}
