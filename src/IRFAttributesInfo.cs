namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// For internal use only.
    /// </summary>
    public interface IRFAttributesInfo
    {
        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<GenerationMode, int> GenerationModeAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo FrequencyAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo PowerLevelAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo OutputEnabledAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo ExternalGainAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo IQOutPortLevelAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo IQOutPortCommonModeOffsetAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo IQOutPortLoadImpedanceAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<string, string> ReferenceClockSourceAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo ReferenceClockRateAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<string, string> ReferenceClockExportOutputTerminalAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<AllowOutOfSpecificationUserSettings, int> AllowOutOfSpecificationUserSettingsAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<PowerLevelType, int> PowerLevelTypeAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo PeakEnvelopePowerAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo AmplitudeSettlingAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo PhaseOffsetAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<FrequencySettlingUnits, int> FrequencySettlingUnitsAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo FrequencySettlingAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo CorrectionTemperatureAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<AutomaticThermalCorrection, int> AutomaticThermalCorrectionAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo ThermalCorrectionHeadroomRangeAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo ThermalCorrectionTemperatureResolutionAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo PulseModulationEnabledAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<PulseModulationMode, int> PulseModulationModeAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<PulseModulationActiveLevel, int> PulseModulationActiveLevelAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<string, string> PulseModulationSourceAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<string, string> ExportedPulseModulationEventOutputTerminalAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<ExportedPulseModulationEventActiveLevel, int> ExportedPulseModulationEventActiveLevelAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<string, string> SelectedPathAttributeInfo { get; }
    }
}
