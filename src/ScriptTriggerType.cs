namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Represents the type of script trigger events the driver can force.
    /// </summary>
    public enum ScriptTriggerType
    {
        /// <summary>
        /// Forces all script triggers.
        /// </summary>
        All,

        /// <summary>
        /// Forces Script Trigger 0.
        /// </summary>
        ScriptTrigger0,

        /// <summary>
        /// Forces Script Trigger 1.
        /// </summary>
        ScriptTrigger1,

        /// <summary>
        /// Forces Script Trigger 2.
        /// </summary>
        ScriptTrigger2,

        /// <summary>
        /// Forces Script Trigger 3.
        /// </summary>
        ScriptTrigger3
    }
}
