using System.ComponentModel;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Specifies whether a marker event is programmatically generated at sample zero if the marker is defined at any other
    /// time for a waveform regardless of whether the waveform is playing continuously.
    /// </summary>
    public enum MarkerZeroSampleZero
    {
        /// <summary>
        /// A marker event will not be programmatically generated at sample zero regardless of whether there is a marker at any other time.
        /// </summary>
        [Description("Do not generate marker event at sample zero")]
        Disabled,

        /// <summary>
        /// Automatically generate a marker event at sample zero if any marker is defined in the waveform.
        /// </summary>
        [Description("Generate marker event at sample zero")]
        Enabled
    }
}
