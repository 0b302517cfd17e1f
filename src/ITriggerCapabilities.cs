namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Represents the start trigger capabilities.
    /// </summary>
    public interface ITriggerCapabilities
    {
        /// <summary>
        /// Boolean that indicates whether the start trigger is supported.
        /// </summary>
        bool StartTriggerSupported { get; }
    }
}
