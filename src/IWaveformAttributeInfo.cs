namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Contains context id for Global context and Waveform context.
    /// </summary>
    public interface IWaveformAttributeInfo
    {
        /// <summary>
        /// Gets the global context attribute identifier.
        /// Matches a driver's attribute ID for global context.
        /// </summary>
        int GlobalContextAttributeId { get; }

        /// <summary>
        /// Gets the waveform context attribute identifier.
        /// Matches a driver's attribute ID for waveform context.
        /// </summary>
        int WaveformContextAttributeId { get; }
    }
}
