// Stand-in for an RF signal generator device: its name, model, source, ports, terminals and
// capabilities. Every capability is on unless it is turned off; self-calibration is not offered.
using System.Collections.Generic;
using System.Linq;
using ITerminalsInformation = NationalInstruments.InstrumentFramework.ITerminalsInformation;
using NationalInstruments.InstrumentFramework.RF.Calibration;
using NationalInstruments.InstrumentFramework.RF.Deembedding;
using NationalInstruments.InstrumentFramework.RFSigGen;

namespace SimulatedRfsg
{
    /// <summary>
    /// Every capability flag and list here starts from the same fixed default whatever the model
    /// name is, whereas a real device's capabilities depend on its model.
    /// </summary>
    public sealed class SimulatedRfsgDevice :
        IDeviceCapabilities,
        IRFCapabilities,
        ITriggerCapabilities,
        ILOCapabilities,
        IArbCapabilities,
        IDeembeddingCapabilities,
        ISelfCalCapabilities,
        ITerminalsInformation
    {
        public SimulatedRfsgDevice(string name, string modelName)
        {
            Name = name;
            ModelName = modelName;
        }

        /// <summary>The device's name; the system sets it when the device is renamed.</summary>
        public string Name { get; set; }

        public string ModelName { get; }

        public string ProductName => ModelName;

        /// <summary>The device has one RF output, its source 0.</summary>
        public IEnumerable<string> Sources => new[] { Name + "/0" };

        /// <summary>The RF ports of the source; the first is the driver's default.</summary>
        public List<string> Ports { get; } = new() { string.Empty };

        /// <summary>The terminals signals can be routed to, such as "PXI_Trig0".</summary>
        public List<string> Terminals { get; } = new();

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

        public IDeembeddingCapabilities DeembeddingCapabilities => this;

        public ISelfCalCapabilities SelfCalCapabilities => this;

        public bool DeembeddingSupported { get; set; } = true;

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

        /// <summary>The terminals by their full names, as in "/PXI1Slot2/PXI_Trig0".</summary>
        public IEnumerable<string> GetAvailableTerminals() => Terminals.Select(terminal => "/" + Name + "/" + terminal);
    }
}
