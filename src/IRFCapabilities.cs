using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Represents the RF signal generator device RF capabilities.
    /// </summary>
    public interface IRFCapabilities
    {
        /// <summary>
        /// Boolean that indicates whether external gain is supported.
        /// </summary>
        bool ExternalGainSupported { get; }

        /// <summary>
        /// Boolean that indicates whether power level is supported.
        /// </summary>
        bool PowerLevelSupported { get; }

        /// <summary>
        /// Boolean that indicates whether I/Q output port is supported.
        /// </summary>
        bool IQOutPortSupported { get; }

        /// <summary>
        /// Gets the Power Level Types supported by the leveling subsystem. Only Average Power is supported if no source is specified.
        /// </summary>
        IEnumerable<PowerLevelType> SupportedPowerLevelTypes { get; }

        /// <summary>
        /// Boolean that indicates whether the Peak Envelope Power is supported.
        /// </summary>
        bool PeakEnvelopePowerSupported { get; }

        /// <summary>
        /// Boolean that indicates whether settable amplitude settling is supported.
        /// </summary>
        bool AmplitudeSettlingSupported { get; }

        /// <summary>
        /// Boolean that indicates whether settable frequency settling is supported.
        /// </summary>
        bool FrequencySettlingSupported { get; }

        /// <summary>
        /// Boolean that indicates whether gettable thermal headroom capability is supported.
        /// </summary>
        bool ThermalCorrectionHeadroomRangeSupported { get; }

        /// <summary>
        /// Boolean that indicates whether pulse modulation is supported by the sources in this device.
        /// </summary>
        bool PulseModulationSupported { get; }

        /// <summary>
        /// Boolean that indicates whether the source supports settable selected path.
        /// </summary>
        bool SelectedPathSupported { get; }
    }
}
