using System.ComponentModel;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Indicates whether or not out of specifications should be allowed.
    /// </summary>
    /// <seealso cref="LocalizedEnum"/>
    public enum AllowOutOfSpecificationUserSettings
    {
        /// <summary>
        /// Return an error when a device is configured out of specifications.
        /// This is the default mode.
        /// </summary>
        [Description("Disable outputs of out-of-specification sources")]
        Disable = 0,

        /// <summary>
        /// Warn when a device is configured out of specifications.
        /// </summary>
        [Description("Warn for out-of-specification sources")]
        Enable = 1
    }
}
