namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// For internal use only.
    /// </summary>
    public interface IWaveformAttributesInfo
    {
        /// <summary>For internal use only.</summary>
        IWaveformAttributeInfo IQRateAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IWaveformAttributeInfo PaprAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IWaveformAttributeInfo RuntimeScalingAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IWaveformAttributeInfo SignalBandwidthAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<WaveformBlanking, int> BlankingAttributeInfo { get; }
    }
}
