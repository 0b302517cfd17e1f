// Stand-in for an RF signal generator device: its name, model, sources and capabilities. Every
// capability is on unless it is turned off.
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RF.Calibration;
using NationalInstruments.InstrumentFramework.RF.Deembedding;
using NationalInstruments.InstrumentFramework.RFSigGen;

namespace SimulatedRfsg
{
    public sealed class SimulatedRfsgDevice :
        IDeviceCapabilities,
        IRFCapabilities,
        ITriggerCapabilities,
        ILOCapabilities,
        IArbCapabilities
    {
        public SimulatedRfsgDevice(string name, string modelName)
        {
            Name = name;
            ModelName = modelName;
        }

        public string Name { get; private set; }

        public string ModelName { get; }

        public string SimulationSetup => ModelName;

        public string UniqueIdentifier => ModelName + ":" + Name;

        public string CustomBitfilesFolderName { get; set; } = string.Empty;

        public bool MonitorModeSupported { get; set; } = true;

        public bool DebugControlSupported { get; set; } = true;

        public IAllAttributesInfo AllAttributesInfo { get; } = new SimulatedRfsgAttributes();

        public IRFCapabilities RFCapabilities => this;

        public ITriggerCapabilities TriggerCapabilities => this;

        public ILOCapabilities LOCapabilities => this;

        public IArbCapabilities ArbCapabilities => this;

        public IDeembeddingCapabilities DeembeddingCapabilities => null;

        public ISelfCalCapabilities SelfCalCapabilities => null;

        public IEnumerable<GenerationMode> GenerationModesSupported { get; set; } =
            new[] { GenerationMode.CW, GenerationMode.ArbWaveform, GenerationMode.Script };

        /// <summary>The paths the device's sources can be routed through.</summary>
        public List<string> AvailablePaths { get; } = new();

        #region IRFCapabilities

        public bool ExternalGainSupported { get; set; } = true;

        public bool PowerLevelSupported { get; set; } = true;

        public bool IQOutPortSupported { get; set; } = true;

        public IEnumerable<PowerLevelType> SupportedPowerLevelTypes { get; set; } =
            new[] { PowerLevelType.AveragePower, PowerLevelType.PeakPower };

        public bool PeakEnvelopePowerSupported { get; set; } = true;

        public bool AmplitudeSettlingSupported { get; set; } = true;

        public bool FrequencySettlingSupported { get; set; } = true;

        public bool ThermalCorrectionHeadroomRangeSupported { get; set; } = true;

        public bool PulseModulationSupported { get; set; } = true;

        public bool SelectedPathSupported { get; set; } = true;

        #endregion

        #region ITriggerCapabilities

        public bool StartTriggerSupported { get; set; } = true;

        #endregion

        #region ILOCapabilities

        public string UnnamedLO { get; set; } = string.Empty;

        public bool LOConfigurationSupported { get; set; } = true;

        public IEnumerable<string> AvailableLOChannels { get; set; } = new[] { "lo0" };

        public bool UpconverterFrequencyOffsetModeSupported { get; set; } = true;

        public bool UpconverterCenterFrequencySupported { get; set; } = true;

        public bool UpconverterFrequencyOffsetSupported { get; set; } = true;

        public bool LOFrequencyStepSizeSupported { get; set; } = true;

        public bool LOVcoFrequencyStepSizeSupported { get; set; } = true;

        public bool LOPllFractionalModeEnabledSupported { get; set; } = true;

        public bool LOFrequencySupported { get; set; } = true;

        public bool LOInPowerSupported { get; set; } = true;

        public bool LOOutEnabledSupported { get; set; } = true;

        public bool LOOutPowerSupported { get; set; } = true;

        public bool RFInLOExportEnabledSupported { get; set; } = true;

        public bool LOOutExportConfigureFromRfsaSupported { get; set; } = true;

        public bool LOSourceSupported { get; set; } = true;

        public bool LoopBandwidthSupported { get; set; } = true;

        #endregion

        #region IArbCapabilities

        public bool WaveformPaprSupported { get; set; } = true;

        public bool ArbCarrierFrequencySupported { get; set; } = true;

        public bool AbsoluteDelaySupported { get; set; } = true;

        #endregion

        internal void Rename(string oldName, string newName)
        {
            if (Name == oldName)
            {
                Name = newName;
            }
        }
    }
}
