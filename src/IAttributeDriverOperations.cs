namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Interface used to abstract the allowing of parameterized context attributes.
    /// </summary>
    /// <typeparam name="T">The type of attribute value.</typeparam>
    public interface IAttributeDriverOperations<T>
        where T : System.IComparable, System.IConvertible, System.IEquatable<T>
    {
        /// <summary>
        /// Set the appropriate attribute on a session by context.
        /// </summary>
        /// <param name="driverOperations"><see cref="IDriverOperations"/></param>
        /// <param name="channelParameters">The channel parameters.<see cref="IChannelParameters"/></param>
        /// <param name="contextSpecifier">Represents the device physical channel or driver context.</param>
        /// <param name="value">The value to be set.</param>
        void SetAttributeValue(IDriverOperations driverOperations, IChannelParameters channelParameters, string contextSpecifier, T value);

        /// <summary>
        /// Get the appropriate Attribute value from a session by context.
        /// </summary>
        /// <param name="driverOperations"><see cref="IDriverOperations"/></param>
        /// <param name="channelParameters">The channel parameters.<see cref="IChannelParameters"/></param>
        /// <param name="contextSpecifier">Represents the device physical channel or driver context.</param>
        /// <param name="queryDesired">Whether or not to query desired value.</param>
        /// <param name="value">The queried value.</param>
        void GetAttributeValue(IDriverOperations driverOperations, IChannelParameters channelParameters, string contextSpecifier, bool queryDesired, out T value);
    }
}
