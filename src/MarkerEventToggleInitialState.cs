using System.ComponentModel;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Specifies the state of the toggled (pulsed) marker output before the marker event outputs the first toggle pulse.
    /// </summary>
    /// <seealso cref="LocalizedEnum"/>
    public enum MarkerEventToggleInitialState
    {
        /// <summary>
        /// Specifies the marker output signal to low (zero).
        /// </summary>
        [Description("Digital Low")]
        DigitalLow = 0,

        /// <summary>
        /// Specifies the marker output to high (one).
        /// </summary>
        [Description("Digital High")]
        DigitalHigh = 1
    }
}
