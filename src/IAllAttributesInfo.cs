namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Holds a reference to each attribute. Basically a compile time evaluated cache to the attributes.
    /// </summary>
    public interface IAllAttributesInfo
    {
        #region Attribute Info Interfaces

        /// <summary>Holds relevant references for RF attributes' info.</summary>
        IRFAttributesInfo RFAttributesInfo { get; }

        /// <summary>Holds relevant references for Trigger attributes' info.</summary>
        ITriggerAttributesInfo TriggerAttributesInfo { get; }

        /// <summary>Holds relevant references for ArbGenMode attributes' info.</summary>
        IArbGenModeAttributesInfo ArbGenModeAttributesInfo { get; }

        /// <summary>Holds relevant references for Arb attributes' info.</summary>
        IArbAttributesInfo ArbAttributesInfo { get; }

        /// <summary>Holds relevant references for Waveform attributes' info.</summary>
        IWaveformAttributesInfo WaveformAttributesInfo { get; }

        /// <summary>Holds relevant references for Marker attributes' info.</summary>
        IMarkerAttributesInfo MarkerAttributesInfo { get; }

        /// <summary>Holds relevant references for LO attributes' info.</summary>
        ILOAttributesInfo LOAttributesInfo { get; }

        #endregion
    }
}
