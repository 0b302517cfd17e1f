namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// For internal use only.
    /// </summary>
    public interface IArbAttributesInfo
    {
        /// <summary>For internal use only.</summary>
        IAttributeInfo ArbCarrierFrequencyAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo ArbSampleClockRateAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo DeviceInstantaneousBandwidthAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo DigitalGainAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo HostDmaBufferSizeAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo IQSwapAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<OverflowErrorReporting, int> OverflowErrorReportingAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo EventsDelayAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo AbsoluteDelayAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo RelativeDelayAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo IQImpairmentEnabledAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<Units, int> OffsetUnitsAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo IOffsetAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo QOffsetAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo GainImbalanceAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo IQSkewAttributeInfo { get; }
    }
}
