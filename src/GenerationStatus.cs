namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Represents the RF signal generator device generation status.
    /// </summary>
    public enum GenerationStatus
    {
        /// <summary>Device is generating RF output.</summary>
        Generating,

        /// <summary>Device is not generating RF output.</summary>
        NotGenerating,

        /// <summary>Device is waiting for a trigger before RF output.</summary>
        WaitingForTrigger,

        /// <summary>State of the device generation is unknown.</summary>
        Unknown
    }
}
