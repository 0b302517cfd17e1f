namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// For internal use only.
    /// </summary>
    public interface ILOAttributesInfo
    {
        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<FrequencyOffsetMode, int> UpconverterFrequencyOffsetModeAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo UpconverterCenterFrequencyAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo UpconverterFrequencyOffsetAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo LOFrequencyStepSizeAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo LOVcoFrequencyStepSizeAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<LOPllFractionalModeEnabled, int> LOPllFractionalModeEnabledAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo LOFrequencyAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo LOInPowerAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo LOOutEnabledAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo LOOutPowerAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<RFInLOExportEnabled, int> RFInLOExportEnabledAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<LOOutExportConfigureFromRfsa, int> LOOutExportConfigureFromRfsaAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<string, string> LOSourceAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<LoopBandwidth, int> LoopBandwidthAttributeInfo { get; }
    }
}
