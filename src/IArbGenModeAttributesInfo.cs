namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// For internal use only.
    /// </summary>
    public interface IArbGenModeAttributesInfo
    {
        /// <summary>For internal use only.</summary>
        IAttributeInfo IsWaveformRepeatCountFiniteAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo WaveformRepeatCountAttributeInfo { get; }
    }
}
