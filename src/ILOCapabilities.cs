using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Represents the local oscillator capabilities.
    /// </summary>
    public interface ILOCapabilities
    {
        /// <summary>
        /// For internal use only.
        /// </summary>
        string UnnamedLO { get; }

        /// <summary>
        /// Boolean that indicates whether LO configuration is supported.
        /// </summary>
        bool LOConfigurationSupported { get; }

        /// <summary>
        /// Gets the enumeration of available LO channels.
        /// </summary>
        IEnumerable<string> AvailableLOChannels { get; }

        /// <summary>
        /// Boolean that indicates whether Upconverter Frequency Offset mode is supported.
        /// </summary>
        bool UpconverterFrequencyOffsetModeSupported { get; }

        /// <summary>
        /// Boolean that indicates whether Upconverter Center Frequency is supported.
        /// </summary>
        bool UpconverterCenterFrequencySupported { get; }

        /// <summary>
        /// Boolean that indicates whether Upconverter Frequency Offset is supported.
        /// </summary>
        bool UpconverterFrequencyOffsetSupported { get; }

        /// <summary>
        /// Boolean that indicates whether LO Frequency Step Size is supported.
        /// </summary>
        bool LOFrequencyStepSizeSupported { get; }

        /// <summary>
        /// Boolean that indicates whether Vco Frequency Step Size is supported.
        /// </summary>
        bool LOVcoFrequencyStepSizeSupported { get; }

        /// <summary>
        /// Boolean that indicates whether LO Pll Fractional Mode Enabled is supported.
        /// </summary>
        bool LOPllFractionalModeEnabledSupported { get; }

        /// <summary>
        /// Boolean that indicates whether LO Frequency is supported.
        /// </summary>
        bool LOFrequencySupported { get; }

        /// <summary>
        /// Boolean that indicates whether LO In Power is supported.
        /// </summary>
        bool LOInPowerSupported { get; }

        /// <summary>
        /// Boolean that indicates whether LO Out Enabled is supported.
        /// </summary>
        bool LOOutEnabledSupported { get; }

        /// <summary>
        /// Boolean that indicates whether LO Out Power is supported.
        /// </summary>
        bool LOOutPowerSupported { get; }

        /// <summary>
        /// Boolean that indicates whether RF In LO Export Enabled is supported.
        /// </summary>
        bool RFInLOExportEnabledSupported { get; }

        /// <summary>
        /// Boolean that indicates whether LO Out Export Configure from Rfsa is supported.
        /// </summary>
        bool LOOutExportConfigureFromRfsaSupported { get; }

        /// <summary>
        /// Boolean that indicates whether LO Source is supported.
        /// </summary>
        bool LOSourceSupported { get; }

        /// <summary>
        /// Boolean that indicates whether Loop Bandwidth is supported.
        /// </summary>
        bool LoopBandwidthSupported { get; }
    }
}
