using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RF.Calibration;
using NationalInstruments.InstrumentFramework.RF.Deembedding;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Represents the RF signal generator device capabilities.
    /// </summary>
    public interface IDeviceCapabilities : NationalInstruments.InstrumentFramework.IDeviceCapabilities
    {
        /// <summary>
        /// Boolean that indicates whether monitor mode is supported.
        /// </summary>
        bool MonitorModeSupported { get; }

        /// <summary>
        /// Boolean that indicates whether debug control is supported.
        /// </summary>
        bool DebugControlSupported { get; }

        /// <summary>
        /// For internal use only.
        /// </summary>
        IAllAttributesInfo AllAttributesInfo { get; }

        /// <summary>
        /// For internal use only.
        /// </summary>
        IRFCapabilities RFCapabilities { get; }

        /// <summary>
        /// For internal use only.
        /// </summary>
        IDeembeddingCapabilities DeembeddingCapabilities { get; }

        /// <summary>
        /// For internal use only.
        /// </summary>
        ITriggerCapabilities TriggerCapabilities { get; }

        /// <summary>
        /// For internal use only.
        /// </summary>
        ILOCapabilities LOCapabilities { get; }

        /// <summary>
        /// For internal use only.
        /// </summary>
        IArbCapabilities ArbCapabilities { get; }

        /// <summary>
        /// For internal use only.
        /// </summary>
        ISelfCalCapabilities SelfCalCapabilities { get; }

        /// <summary>
        /// Collection of the GenerationModes supported by the model of vector signal generator.
        /// </summary>
        IEnumerable<GenerationMode> GenerationModesSupported { get; }

        /// <summary>
        /// The supported model of signal generator.
        /// </summary>
        string ModelName { get; }

        /// <summary>
        /// For internal use only.
        /// </summary>
        string SimulationSetup { get; }

        /// <summary>
        /// For internal use only.
        /// </summary>
        string CustomBitfilesFolderName { get; }

        /// <summary>
        /// For internal use only.
        /// </summary>
        string UniqueIdentifier { get; }
    }
}
