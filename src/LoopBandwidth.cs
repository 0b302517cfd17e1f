using System.ComponentModel;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Specifies the LO loop bandwidth.
    /// </summary>
    public enum LoopBandwidth
    {
        /// <summary>
        /// Sets the device to narrow LO bandwidth.
        /// </summary>
        [Description("Narrow,  ~10KHz")]
        Narrow,

        /// <summary>
        /// Sets the device to medium LO bandwidth.
        /// </summary>
        [Description("Medium band,  ~100KHz")]
        Medium,

        /// <summary>
        /// Sets the device to wide LO bandwidth.
        /// </summary>
        [Description("Wide, ~500KHz")]
        Wide
    }
}
