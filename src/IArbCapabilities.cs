using System;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Represents the arbitrary waveform generator's capabilities.
    /// </summary>
    public interface IArbCapabilities
    {
        /// <summary>
        /// Boolean that indicates whether PAPR is supported by arbitrary waveform generator.
        /// </summary>
        bool WaveformPaprSupported { get; }

        /// <summary>
        /// Boolean that indicates whether Arb Carrier Frequency is supported by arbitrary waveform generator.
        /// </summary>
        bool ArbCarrierFrequencySupported { get; }

        /// <summary>
        /// Boolean that indicates whether Absolute Delay is supported by arbitrary waveform generator.
        /// </summary>
        bool AbsoluteDelaySupported { get; }
    }
}
