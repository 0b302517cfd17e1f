namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// For internal use only.
    /// </summary>
    public interface IMarkerAttributesInfo
    {
        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<string, string> ExportMarkerEventOutputTerminalAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IAttributeInfo MarkerEventPulseWidthAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<Units, int> MarkerEventPulseWidthUnitsAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<MarkerEventToggleInitialState, int> MarkerEventToggleInitialStateAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<MarkerEventOutputBehavior, int> MarkerEventOutputBehaviorAttributeInfo { get; }
    }
}
