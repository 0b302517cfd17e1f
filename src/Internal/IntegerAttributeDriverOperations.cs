/*
 * Adapts an integer driver attribute to the 64-bit value type of the attribute interface. It
 * stores only the attribute id and forwards each read and write to the driver operations passed
 * in. Writes narrow the long to Int32; reads widen the driver's Int32 back to long, taking the
 * desired value or the current value depending on queryDesired.
 */
namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    internal sealed class IntegerAttributeDriverOperations : IAttributeDriverOperations<long>
    {
        private readonly System.Int32 _attributeId;

        public IntegerAttributeDriverOperations(System.Int32 attributeId)
        {
            _attributeId = attributeId;
        }

        #region IAttributeDriverOperations<T> Members

        public void SetAttributeValue(IDriverOperations driverOperations, IChannelParameters channelParameters,
            string contextSpecifier, long value)
        {
            // The explicit cast is needed because the driver setter takes an Int32.
            driverOperations.SetIntegerAttribute(channelParameters, _attributeId, contextSpecifier, (int)value);
        }

        public void GetAttributeValue(IDriverOperations driverOperations, IChannelParameters channelParameters,
            string contextSpecifier, bool queryDesired, out long value)
        {
            if (queryDesired)
            {
                System.Int32 intValue;
                driverOperations.GetDesiredIntegerAttribute(channelParameters, _attributeId, contextSpecifier,
                    out intValue);
                value = intValue;
            }
            else
            {
                System.Int32 intValue;
                driverOperations.GetIntegerAttribute(channelParameters, _attributeId, contextSpecifier, out intValue);
                value = intValue;
            }
        }

        #endregion
    }
}
