namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Represents the RF generation modes of the RF signal generator.
    /// </summary>
    public enum GenerationMode
    {
        /// <summary>A signal without modulation is generated using no arbitrary waveform sample rate.</summary>
        CW = 0,

        /// <summary>A modulated or unmodulated arbitrary waveform is generated using a specified sample rate.</summary>
        ArbWaveform = 1,

        /// <summary>Will generate any script that has been loaded.</summary>
        Script = 2
    }
}
