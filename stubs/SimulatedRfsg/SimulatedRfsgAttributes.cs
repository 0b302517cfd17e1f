// Stand-in for the RF signal generator driver's attribute ids and value conversions: each attribute
// of the simulated device has an id of its own, and enum values go to the driver as their numbers.
using System;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.RFSigGen;

namespace SimulatedRfsg
{
    /// <summary>The attributes of the simulated device.</summary>
    public sealed class SimulatedRfsgAttributes :
        IAllAttributesInfo,
        IRFAttributesInfo,
        ITriggerAttributesInfo,
        IArbGenModeAttributesInfo,
        IArbAttributesInfo,
        IWaveformAttributesInfo,
        IMarkerAttributesInfo,
        ILOAttributesInfo
    {
        public IRFAttributesInfo RFAttributesInfo => this;

        public ITriggerAttributesInfo TriggerAttributesInfo => this;

        public IArbGenModeAttributesInfo ArbGenModeAttributesInfo => this;

        public IArbAttributesInfo ArbAttributesInfo => this;

        public IWaveformAttributesInfo WaveformAttributesInfo => this;

        public IMarkerAttributesInfo MarkerAttributesInfo => this;

        public ILOAttributesInfo LOAttributesInfo => this;

        #region IRFAttributesInfo
        /// <summary>
        /// The ids in this stub are simply the numbers 1 to 79 in order, one per attribute, and are
        /// not the real driver's attribute ids.
        /// </summary>
        public IEnumAttributeInfo<GenerationMode, int> GenerationModeAttributeInfo { get; } = new EnumAttributeInfo<GenerationMode, int>(1, DriverValueConverter.ForEnum<GenerationMode>());

        public IAttributeInfo FrequencyAttributeInfo { get; } = new AttributeInfo(2);

        public IAttributeInfo PowerLevelAttributeInfo { get; } = new AttributeInfo(3);

        public IAttributeInfo OutputEnabledAttributeInfo { get; } = new AttributeInfo(4);

        public IAttributeInfo ExternalGainAttributeInfo { get; } = new AttributeInfo(5);

        public IAttributeInfo IQOutPortLevelAttributeInfo { get; } = new AttributeInfo(6);

        public IAttributeInfo IQOutPortCommonModeOffsetAttributeInfo { get; } = new AttributeInfo(7);

        public IAttributeInfo IQOutPortLoadImpedanceAttributeInfo { get; } = new AttributeInfo(8);

        public IEnumAttributeInfo<string, string> ReferenceClockSourceAttributeInfo { get; } = new EnumAttributeInfo<string, string>(9, DriverValueConverter.Identity<string>());

        public IAttributeInfo ReferenceClockRateAttributeInfo { get; } = new AttributeInfo(10);

        public IEnumAttributeInfo<string, string> ReferenceClockExportOutputTerminalAttributeInfo { get; } = new EnumAttributeInfo<string, string>(11, DriverValueConverter.Identity<string>());

        public IEnumAttributeInfo<AllowOutOfSpecificationUserSettings, int> AllowOutOfSpecificationUserSettingsAttributeInfo { get; } = new EnumAttributeInfo<AllowOutOfSpecificationUserSettings, int>(12, DriverValueConverter.ForEnum<AllowOutOfSpecificationUserSettings>());

        public IEnumAttributeInfo<PowerLevelType, int> PowerLevelTypeAttributeInfo { get; } = new EnumAttributeInfo<PowerLevelType, int>(13, DriverValueConverter.ForEnum<PowerLevelType>());

        public IAttributeInfo PeakEnvelopePowerAttributeInfo { get; } = new AttributeInfo(14);

        public IAttributeInfo AmplitudeSettlingAttributeInfo { get; } = new AttributeInfo(15);

        public IAttributeInfo PhaseOffsetAttributeInfo { get; } = new AttributeInfo(16);

        public IEnumAttributeInfo<FrequencySettlingUnits, int> FrequencySettlingUnitsAttributeInfo { get; } = new EnumAttributeInfo<FrequencySettlingUnits, int>(17, DriverValueConverter.ForEnum<FrequencySettlingUnits>());

        public IAttributeInfo FrequencySettlingAttributeInfo { get; } = new AttributeInfo(18);

        public IAttributeInfo CorrectionTemperatureAttributeInfo { get; } = new AttributeInfo(19);

        public IEnumAttributeInfo<AutomaticThermalCorrection, int> AutomaticThermalCorrectionAttributeInfo { get; } = new EnumAttributeInfo<AutomaticThermalCorrection, int>(20, DriverValueConverter.ForEnum<AutomaticThermalCorrection>());

        public IAttributeInfo ThermalCorrectionHeadroomRangeAttributeInfo { get; } = new AttributeInfo(21);

        public IAttributeInfo ThermalCorrectionTemperatureResolutionAttributeInfo { get; } = new AttributeInfo(22);

        public IAttributeInfo PulseModulationEnabledAttributeInfo { get; } = new AttributeInfo(23);

        public IEnumAttributeInfo<PulseModulationMode, int> PulseModulationModeAttributeInfo { get; } = new EnumAttributeInfo<PulseModulationMode, int>(24, DriverValueConverter.ForEnum<PulseModulationMode>());

        public IEnumAttributeInfo<PulseModulationActiveLevel, int> PulseModulationActiveLevelAttributeInfo { get; } = new EnumAttributeInfo<PulseModulationActiveLevel, int>(25, DriverValueConverter.ForEnum<PulseModulationActiveLevel>());

        public IEnumAttributeInfo<string, string> PulseModulationSourceAttributeInfo { get; } = new EnumAttributeInfo<string, string>(26, DriverValueConverter.Identity<string>());

        public IEnumAttributeInfo<string, string> ExportedPulseModulationEventOutputTerminalAttributeInfo { get; } = new EnumAttributeInfo<string, string>(27, DriverValueConverter.Identity<string>());

        public IEnumAttributeInfo<ExportedPulseModulationEventActiveLevel, int> ExportedPulseModulationEventActiveLevelAttributeInfo { get; } = new EnumAttributeInfo<ExportedPulseModulationEventActiveLevel, int>(28, DriverValueConverter.ForEnum<ExportedPulseModulationEventActiveLevel>());

        public IEnumAttributeInfo<string, string> SelectedPathAttributeInfo { get; } = new EnumAttributeInfo<string, string>(29, DriverValueConverter.Identity<string>());

        #endregion

        #region ITriggerAttributesInfo
        public IEnumAttributeInfo<StartTriggerType, int> StartTriggerTypeAttributeInfo { get; } = new EnumAttributeInfo<StartTriggerType, int>(30, DriverValueConverter.ForEnum<StartTriggerType>());

        public IEnumAttributeInfo<string, string> StartTriggerDigitalEdgeSourceAttributeInfo { get; } = new EnumAttributeInfo<string, string>(31, DriverValueConverter.Identity<string>());

        public IEnumAttributeInfo<TriggerEdge, int> StartTriggerDigitalEdgeEdgeAttributeInfo { get; } = new EnumAttributeInfo<TriggerEdge, int>(32, DriverValueConverter.ForEnum<TriggerEdge>());

        public IEnumAttributeInfo<string, string> StartTriggerExportOutputTerminalAttributeInfo { get; } = new EnumAttributeInfo<string, string>(33, DriverValueConverter.Identity<string>());

        #endregion

        #region IArbGenModeAttributesInfo
        public IAttributeInfo IsWaveformRepeatCountFiniteAttributeInfo { get; } = new AttributeInfo(34);

        public IAttributeInfo WaveformRepeatCountAttributeInfo { get; } = new AttributeInfo(35);

        #endregion

        #region IArbAttributesInfo
        public IAttributeInfo ArbCarrierFrequencyAttributeInfo { get; } = new AttributeInfo(36);

        public IAttributeInfo ArbSampleClockRateAttributeInfo { get; } = new AttributeInfo(37);

        public IAttributeInfo DeviceInstantaneousBandwidthAttributeInfo { get; } = new AttributeInfo(38);

        public IAttributeInfo DigitalGainAttributeInfo { get; } = new AttributeInfo(39);

        public IAttributeInfo HostDmaBufferSizeAttributeInfo { get; } = new AttributeInfo(40);

        public IAttributeInfo IQSwapAttributeInfo { get; } = new AttributeInfo(41);

        public IEnumAttributeInfo<OverflowErrorReporting, int> OverflowErrorReportingAttributeInfo { get; } = new EnumAttributeInfo<OverflowErrorReporting, int>(42, DriverValueConverter.ForEnum<OverflowErrorReporting>());

        public IAttributeInfo EventsDelayAttributeInfo { get; } = new AttributeInfo(43);

        public IAttributeInfo AbsoluteDelayAttributeInfo { get; } = new AttributeInfo(44);

        public IAttributeInfo RelativeDelayAttributeInfo { get; } = new AttributeInfo(45);

        public IAttributeInfo IQImpairmentEnabledAttributeInfo { get; } = new AttributeInfo(46);

        public IEnumAttributeInfo<Units, int> OffsetUnitsAttributeInfo { get; } = new EnumAttributeInfo<Units, int>(47, DriverValueConverter.ForEnum<Units>());

        public IAttributeInfo IOffsetAttributeInfo { get; } = new AttributeInfo(48);

        public IAttributeInfo QOffsetAttributeInfo { get; } = new AttributeInfo(49);

        public IAttributeInfo GainImbalanceAttributeInfo { get; } = new AttributeInfo(50);

        public IAttributeInfo IQSkewAttributeInfo { get; } = new AttributeInfo(51);

        #endregion

        #region IWaveformAttributesInfo
        public IWaveformAttributeInfo IQRateAttributeInfo { get; } = new WaveformAttributeInfo(52, 53);

        public IWaveformAttributeInfo PaprAttributeInfo { get; } = new WaveformAttributeInfo(54, 55);

        public IWaveformAttributeInfo RuntimeScalingAttributeInfo { get; } = new WaveformAttributeInfo(56, 57);

        public IWaveformAttributeInfo SignalBandwidthAttributeInfo { get; } = new WaveformAttributeInfo(58, 59);

        public IEnumAttributeInfo<WaveformBlanking, int> BlankingAttributeInfo { get; } = new EnumAttributeInfo<WaveformBlanking, int>(60, DriverValueConverter.ForEnum<WaveformBlanking>());

        #endregion

        #region IMarkerAttributesInfo
        public IEnumAttributeInfo<string, string> ExportMarkerEventOutputTerminalAttributeInfo { get; } = new EnumAttributeInfo<string, string>(61, DriverValueConverter.Identity<string>());

        public IAttributeInfo MarkerEventPulseWidthAttributeInfo { get; } = new AttributeInfo(62);

        public IEnumAttributeInfo<Units, int> MarkerEventPulseWidthUnitsAttributeInfo { get; } = new EnumAttributeInfo<Units, int>(63, DriverValueConverter.ForEnum<Units>());

        public IEnumAttributeInfo<MarkerEventToggleInitialState, int> MarkerEventToggleInitialStateAttributeInfo { get; } = new EnumAttributeInfo<MarkerEventToggleInitialState, int>(64, DriverValueConverter.ForEnum<MarkerEventToggleInitialState>());

        public IEnumAttributeInfo<MarkerEventOutputBehavior, int> MarkerEventOutputBehaviorAttributeInfo { get; } = new EnumAttributeInfo<MarkerEventOutputBehavior, int>(65, DriverValueConverter.ForEnum<MarkerEventOutputBehavior>());

        #endregion

        #region ILOAttributesInfo
        public IEnumAttributeInfo<FrequencyOffsetMode, int> UpconverterFrequencyOffsetModeAttributeInfo { get; } = new EnumAttributeInfo<FrequencyOffsetMode, int>(66, DriverValueConverter.ForEnum<FrequencyOffsetMode>());

        public IAttributeInfo UpconverterCenterFrequencyAttributeInfo { get; } = new AttributeInfo(67);

        public IAttributeInfo UpconverterFrequencyOffsetAttributeInfo { get; } = new AttributeInfo(68);

        public IAttributeInfo LOFrequencyStepSizeAttributeInfo { get; } = new AttributeInfo(69);

        public IAttributeInfo LOVcoFrequencyStepSizeAttributeInfo { get; } = new AttributeInfo(70);

        public IEnumAttributeInfo<LOPllFractionalModeEnabled, int> LOPllFractionalModeEnabledAttributeInfo { get; } = new EnumAttributeInfo<LOPllFractionalModeEnabled, int>(71, DriverValueConverter.ForEnum<LOPllFractionalModeEnabled>());

        public IAttributeInfo LOFrequencyAttributeInfo { get; } = new AttributeInfo(72);

        public IAttributeInfo LOInPowerAttributeInfo { get; } = new AttributeInfo(73);

        public IAttributeInfo LOOutEnabledAttributeInfo { get; } = new AttributeInfo(74);

        public IAttributeInfo LOOutPowerAttributeInfo { get; } = new AttributeInfo(75);

        public IEnumAttributeInfo<RFInLOExportEnabled, int> RFInLOExportEnabledAttributeInfo { get; } = new EnumAttributeInfo<RFInLOExportEnabled, int>(76, DriverValueConverter.ForEnum<RFInLOExportEnabled>());

        public IEnumAttributeInfo<LOOutExportConfigureFromRfsa, int> LOOutExportConfigureFromRfsaAttributeInfo { get; } = new EnumAttributeInfo<LOOutExportConfigureFromRfsa, int>(77, DriverValueConverter.ForEnum<LOOutExportConfigureFromRfsa>());

        public IEnumAttributeInfo<string, string> LOSourceAttributeInfo { get; } = new EnumAttributeInfo<string, string>(78, DriverValueConverter.Identity<string>());

        public IEnumAttributeInfo<LoopBandwidth, int> LoopBandwidthAttributeInfo { get; } = new EnumAttributeInfo<LoopBandwidth, int>(79, DriverValueConverter.ForEnum<LoopBandwidth>());

        #endregion
    }

    public sealed class AttributeInfo : IAttributeInfo
    {
        public AttributeInfo(int attributeId)
        {
            AttributeId = attributeId;
        }

        public int AttributeId { get; }
    }

    /// <summary>A per-waveform attribute: one id in the global context, another in a waveform's context.</summary>
    public sealed class WaveformAttributeInfo : IWaveformAttributeInfo
    {
        public WaveformAttributeInfo(int globalContextAttributeId, int waveformContextAttributeId)
        {
            GlobalContextAttributeId = globalContextAttributeId;
            WaveformContextAttributeId = waveformContextAttributeId;
        }

        public int GlobalContextAttributeId { get; }

        public int WaveformContextAttributeId { get; }
    }

    public sealed class EnumAttributeInfo<TModelType, TDriverType> : IEnumAttributeInfo<TModelType, TDriverType>
    {
        public EnumAttributeInfo(int attributeId, IDriverValueConverter<TModelType, TDriverType> modelToDriverValueConverter)
        {
            AttributeId = attributeId;
            ModelToDriverValueConverter = modelToDriverValueConverter;
        }

        public int AttributeId { get; }

        public IDriverValueConverter<TModelType, TDriverType> ModelToDriverValueConverter { get; }
    }

    /// <summary>Converts with the functions it is given; a driver value without a model value fails.</summary>
    public sealed class DriverValueConverter<TModelType, TDriverType> : IDriverValueConverter<TModelType, TDriverType>
    {
        private readonly Func<TModelType, bool> _containsModelValue;
        private readonly Func<TModelType, TDriverType> _toDriver;
        private readonly Func<TDriverType, TModelType> _fromDriver;
        private readonly Func<TDriverType, bool> _containsDriverValue;

        public DriverValueConverter(
            Func<TModelType, bool> containsModelValue,
            Func<TModelType, TDriverType> toDriver,
            Func<TDriverType, bool> containsDriverValue,
            Func<TDriverType, TModelType> fromDriver)
        {
            _containsModelValue = containsModelValue;
            _toDriver = toDriver;
            _containsDriverValue = containsDriverValue;
            _fromDriver = fromDriver;
        }

        public bool ContainsModelValue(TModelType modelValue) => _containsModelValue(modelValue);

        public TDriverType ConvertValueToDriver(TModelType modelValue) => _toDriver(modelValue);

        public TModelType ConvertValueFromDriver(TDriverType driverValue)
            => _containsDriverValue(driverValue)
                ? _fromDriver(driverValue)
                : throw new ArgumentOutOfRangeException(nameof(driverValue), driverValue, "The driver value has no model value.");

        public TModelType ConvertValueFromDriver(TDriverType driverValue, TModelType valueIfUnknown)
            => _containsDriverValue(driverValue) ? _fromDriver(driverValue) : valueIfUnknown;

        public IDriverValueConverter<TModelType, TDriverType> Duplicate()
            => new DriverValueConverter<TModelType, TDriverType>(_containsModelValue, _toDriver, _containsDriverValue, _fromDriver);
    }

    public static class DriverValueConverter
    {
        /// <summary>An enum value goes to the driver as its number.</summary>
        public static DriverValueConverter<TEnum, int> ForEnum<TEnum>()
            where TEnum : struct, Enum
            => new(
                value => Enum.IsDefined(value),
                value => Convert.ToInt32(value),
                number => Enum.IsDefined(typeof(TEnum), number),
                number => (TEnum)Enum.ToObject(typeof(TEnum), number));

        /// <summary>The driver uses the model's own values.</summary>
        public static DriverValueConverter<T, T> Identity<T>()
            => new(_ => true, value => value, _ => true, value => value);
    }
}
