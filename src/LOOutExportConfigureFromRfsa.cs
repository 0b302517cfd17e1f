using System.ComponentModel;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Specifies whether the LO Out export is configured by the RFSA driver.
    /// </summary>
    public enum LOOutExportConfigureFromRfsa
    {
        /// <summary>
        /// Disables export configuration in the RFSA driver. You must configure the export independently.
        /// </summary>
        [Description("Disable export configuration in the RFSA driver. You must configure the export independently.")]
        Disabled,

        /// <summary>
        /// Enables export configuration in the RFSA driver. The Export LO Out Terminal attribute specifies the terminal
        /// to which the LO signal is exported.
        /// </summary>
        [Description("Enable export configuration in the RFSA driver. The Export LO Out Terminal attribute specifies the terminal to which the LO signal is exported.")]
        Enabled
    }
}
