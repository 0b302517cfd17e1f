namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// The power level type.
    /// </summary>
    public enum PowerLevelType
    {
        /// <summary>
        /// Indicates that the requested power level is Average.
        /// </summary>
        AveragePower,

        /// <summary>
        /// Indicates that the requested power level is peak.
        /// </summary>
        PeakPower,
    }
}
