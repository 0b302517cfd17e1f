namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Determines the behavior of the instrument with respect to.
    /// </summary>
    public enum StartTriggerType
    {
        /// <summary>
        /// Specifies that no trigger is configured. The instrument driver begins generating the waveform at the next logical opportunity.
        /// </summary>
        None,

        /// <summary>
        /// Specifies that a trigger pulse on the configured trigger source terminal should be used to trigger the instrument.
        /// </summary>
        DigitalEdge,

        /// <summary>
        /// Specifies that a trigger expected to be forced explicitly with <see cref="IDriverOperations.ForceTrigger" />
        /// </summary>
        Software
    }
}
