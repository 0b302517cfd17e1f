using System.ComponentModel;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Specifies how to report overflow errors that occur in the RFSG driver.
    /// </summary>
    public enum OverflowErrorReporting
    {
        /// <summary>
        /// The driver detects overflow errors and returns a warning.
        /// </summary>
        [Description("Warning")]
        Warning,

        /// <summary>
        /// The driver ignores overflow errors.
        /// </summary>
        [Description("Disabled")]
        Disabled
    }
}
