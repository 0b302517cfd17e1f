namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// The software trigger type is used to indicate what kind of software trigger event this is.
    /// </summary>
    public enum SoftwareTriggerType
    {
        /// <summary>
        /// Force a software start event.
        /// </summary>
        Start,

        /// <summary>
        /// Force Script Trigger 0.
        /// </summary>
        ScriptTrigger0,

        /// <summary>
        /// Force Script Trigger 1.
        /// </summary>
        ScriptTrigger1,

        /// <summary>
        /// Force Script Trigger 2.
        /// </summary>
        ScriptTrigger2,

        /// <summary>
        /// Force Script Trigger 3.
        /// </summary>
        ScriptTrigger3,

        /// <summary>No software trigger.</summary>
        None
    }
}
