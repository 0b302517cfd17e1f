namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// For internal use only.
    /// </summary>
    public interface ITriggerAttributesInfo
    {
        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<StartTriggerType, int> StartTriggerTypeAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<string, string> StartTriggerDigitalEdgeSourceAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<TriggerEdge, int> StartTriggerDigitalEdgeEdgeAttributeInfo { get; }

        /// <summary>For internal use only.</summary>
        IEnumAttributeInfo<string, string> StartTriggerExportOutputTerminalAttributeInfo { get; }
    }
}
