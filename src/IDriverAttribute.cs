namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Represents the RF signal generator instrument driver message/option. An attribute defines what will be exposed in the View,
    /// stored in the document as a value definitions property, and configured via the instrument driver (including options on the instrument driver).
    /// </summary>
    /// <seealso cref="IViewModelAttributeFactory"/>
    /// <seealso cref="IAttributeExchange"/>
    /// <seealso cref="ResetValueToDefault"/>
    /// <seealso cref="IUpdateActionFactory"/>
    public interface IDriverAttribute : NationalInstruments.InstrumentFramework.IDriverAttribute, IAttribute, IAttributeExchange, IViewModelAttributeFactory, IUpdateActionFactory
    {
        /// <summary>
        /// Configures attributes with driver.
        /// </summary>
        /// <param name="driverOperations">The driver operations of the instrument.</param>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="contextSpecifier">Source context of attribute.</param>
        void Configure(NationalInstruments.InstrumentFramework.IDriverOperations driverOperations, IChannelParameters channelParameters, string contextSpecifier);

        /// <summary>
        /// Queries attribute values with driver.
        /// </summary>
        /// <param name="driverOperations">The driver operations of the instrument.</param>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="queryDesired">Whether to query the desired settings or the logical device settings.</param>
        void Query(NationalInstruments.InstrumentFramework.IDriverOperations driverOperations, IChannelParameters channelParameters, bool queryDesired);

        /// <summary>
        /// Queries attribute values with driver for a specific source context.
        /// This overload should be used by attributes that are not inherently contexted, but that
        /// their values may be contextualized at runtime depending on the source they're queried from.
        /// </summary>
        /// <param name="driverOperations">The driver operations of the instrument.</param>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="queryDesired">Whether to query the desired settings or the logical device settings.</param>
        /// <param name="contextSpecifier">Source context of attribute.</param>
        void Query(NationalInstruments.InstrumentFramework.IDriverOperations driverOperations, IChannelParameters channelParameters, bool queryDesired, string contextSpecifier);

        /// <summary>
        /// Restores the attribute values to their defaults.
        /// </summary>
        void ResetValueToDefault();
    }
}
