using System.ComponentModel;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Sets RF In LO export feature to Local Oscillator (LO) generation.
    /// </summary>
    /// <seealso cref="LocalizedEnum"/>
    public enum RFInLOExportEnabled
    {
        /// <summary>
        /// RF In LO export status would be unspecified.
        /// </summary>
        [Description("Unspecifed")]
        Unspecified = 0,


        /// <summary>
        /// RF In LO will be disabled to export local oscillator signal from the specified LO source.
        /// </summary>
        [Description("Disabled")]
        Disabled = 1,

        /// <summary>
        /// RF In LO will be enabled to export local oscillator signal from the specified LO source.
        /// </summary>
        [Description("Enabled")]
        Enabled = 2
    }
}
