/*
 * Maps a boolean attribute directly onto the driver's boolean set and get calls for one stored
 * attribute ID, choosing between the desired-value getter and the plain getter on reads.
 */
namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    internal sealed class BooleanAttributeDriverOperations : IAttributeDriverOperations<bool>
    {
        private readonly int _attributeId;

        public BooleanAttributeDriverOperations(int attributeId)
        {
            _attributeId = attributeId;
        }

        #region IAttributeDriverOperations Members

        public void SetAttributeValue(IDriverOperations driverOperations, IChannelParameters channelParameters, string contextSpecifier, bool value)
        {
            // Both true and false are written, unlike the Auto checkbox operations, which write
            // only on true.
            driverOperations.SetBooleanAttribute(channelParameters, _attributeId, contextSpecifier, value);
        }

        public void GetAttributeValue(IDriverOperations driverOperations, IChannelParameters channelParameters, string contextSpecifier, bool queryDesired, out bool value)
        {
            // When queryDesired is true the driver's desired-value getter is used; otherwise the
            // plain boolean getter is used.
            if (queryDesired)
            {
                driverOperations.GetDesiredBooleanAttribute(channelParameters, _attributeId, contextSpecifier, out value);
            }
            else
            {
                driverOperations.GetBooleanAttribute(channelParameters, _attributeId, contextSpecifier, out value);
            }
        }

        #endregion
    }
}
