using System.ComponentModel;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Specifies whether the marker event outputs a digital pulse or is toggled (pulsed) high or low.
    /// </summary>
    /// <seealso cref="LocalizedEnum"/>
    public enum MarkerEventOutputBehavior
    {
        /// <summary>
        /// Specifies that the marker event output should be a digital pulse.
        /// </summary>
        [Description("Digital Pulse")]
        Pulse = 0,

        /// <summary>
        /// Specifies that the marker event output is toggled high or low, depending on the marker toggle initial state.
        /// </summary>
        [Description("Toggle between two levels")]
        Toggle = 1
    }
}
