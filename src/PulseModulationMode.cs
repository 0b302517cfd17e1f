using System.ComponentModel;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Specifies whether the RF pulse modulation mode.
    /// </summary>
    public enum PulseModulationMode
    {
        /// <summary>
        /// Analog high isolation mode. This mode provides very high isolation, but is not supported by every device.
        /// </summary>
        [Description("Analog high isolation mode. This mode provides very high isolation, but is not supported by every device.")]
        AnalogHighIsolation = 0,

        /// <summary>
        /// Analog mode. This mode provides high isolation and supports all devices.
        /// </summary>
        [Description("Analog mode. This mode is supported by all devices.")]
        Analog = 1,

        /// <summary>
        /// Digital RF pulse modulation from the dedicated PulseIn input.
        /// </summary>
        [Description("Digital mode. This mode is supported by all devices.")]
        Digital = 2
    }
}
