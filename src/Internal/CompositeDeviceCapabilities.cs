/*
 * Presents the capabilities of a group of devices as one IDeviceCapabilities. Every capability
 * member and identifier forwards to the first device's capabilities, which are captured in the
 * constructor. The device manager is passed to the base class.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RF.Calibration;
using NationalInstruments.InstrumentFramework.RF.Deembedding;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    internal sealed class CompositeDeviceCapabilities : BaseCompositeDeviceCapabilities<IDeviceCapabilities>, IDeviceCapabilities
    {
        private readonly IDeviceCapabilities _activeDeviceCapabilities;

        /// <summary>
        /// First throws on an empty device sequence. The cast to IDeviceCapabilities assumes the
        /// first device reports this capability type.
        /// </summary>
        public CompositeDeviceCapabilities(IDeviceManager deviceManager, IEnumerable<IDeviceInformation> devices) : base(deviceManager)
        {
            _activeDeviceCapabilities = (IDeviceCapabilities)devices.First().DeviceCapabilities;
        }

        #region Capability Blocks

        public bool MonitorModeSupported => _activeDeviceCapabilities.MonitorModeSupported;

        public bool DebugControlSupported => _activeDeviceCapabilities.DebugControlSupported;

        public IAllAttributesInfo AllAttributesInfo => _activeDeviceCapabilities.AllAttributesInfo;

        public IRFCapabilities RFCapabilities => _activeDeviceCapabilities.RFCapabilities;

        public IDeembeddingCapabilities DeembeddingCapabilities => _activeDeviceCapabilities.DeembeddingCapabilities;

        public ITriggerCapabilities TriggerCapabilities => _activeDeviceCapabilities.TriggerCapabilities;

        public ILOCapabilities LOCapabilities => _activeDeviceCapabilities.LOCapabilities;

        public IArbCapabilities ArbCapabilities => _activeDeviceCapabilities.ArbCapabilities;

        public ISelfCalCapabilities SelfCalCapabilities => _activeDeviceCapabilities.SelfCalCapabilities;

        #endregion

        #region Device Capabilities

        public IEnumerable<GenerationMode> GenerationModesSupported => _activeDeviceCapabilities.GenerationModesSupported;
      
        public string SimulationSetup => _activeDeviceCapabilities.SimulationSetup;

        public string UniqueIdentifier => _activeDeviceCapabilities.UniqueIdentifier;

        #endregion

        /// <summary>
        /// Overrides the base class's product name with the first device's.
        /// </summary>
        public override string ProductName => _activeDeviceCapabilities.ProductName;

        public string ModelName => _activeDeviceCapabilities.ModelName;

        public string CustomBitfilesFolderName => _activeDeviceCapabilities.CustomBitfilesFolderName;
    }
}
