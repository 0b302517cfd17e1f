namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Represents the modulation capabilities for analog and digital.
    /// </summary>
    public interface IModulationCapabilities
    {
        /// <summary>
        /// Boolean that indicates whether analog modulation is supported.
        /// </summary>
        bool AnalogModulationSupported { get; }

        /// <summary>
        /// Boolean that indicates whether digital modulation is supported.
        /// </summary>
        bool DigitalModulationSupported { get; }
    }
}
