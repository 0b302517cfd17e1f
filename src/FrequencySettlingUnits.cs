namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Specifies the units of the effective frequency settling time when settling is to be applied.
    /// </summary>
    public enum FrequencySettlingUnits
    {
        /// <summary>
        /// The effective frequency settling time should be interpreted as the time, in seconds, between the last command
        /// that locked the frequency of the channel and the time that the driver assumes the device will be settled.
        /// </summary>
        SecondsAfterLock,

        /// <summary>
        /// The effective frequency settling time should be interpreted as the time, in seconds, between the last command
        /// to be applied and the time that the driver assumes the device will be settled.
        /// </summary>
        SecondsAfterIO,

        /// <summary>
        /// The effective frequency settling time should be interpreted as the time frequency in parts per million
        /// that the last applied command must be within of the final frequency.
        /// </summary>
        Ppm
    }
}
