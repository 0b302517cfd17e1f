/*
 * Forwards reads and writes of an integer-backed enum attribute, identified by the id given at
 * construction, to the driver operations passed in. No conversion is needed because the interface
 * and the driver both use Int32. Reads take the desired value when queryDesired is true and the
 * current value otherwise.
 */
namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    internal sealed class IntegerEnumAttributeDriverOperations : IAttributeDriverOperations<System.Int32>
    {
        private readonly System.Int32 _attributeId;

        public IntegerEnumAttributeDriverOperations(System.Int32 attributeId)
        {
            _attributeId = attributeId;
        }

        #region IAttributeDriverOperations<T> Members

        public void SetAttributeValue(IDriverOperations driverOperations, IChannelParameters channelParameters,
            string contextSpecifier, int value)
        {
            driverOperations.SetIntegerAttribute(channelParameters, _attributeId, contextSpecifier, value);
        }

        public void GetAttributeValue(IDriverOperations driverOperations, IChannelParameters channelParameters,
            string contextSpecifier, bool queryDesired, out int value)
        {
            // In both branches the driver call fills the out parameter directly.
            if (queryDesired)
            {
                driverOperations.GetDesiredIntegerAttribute(channelParameters, _attributeId, contextSpecifier,
                    out value);
            }
            else
            {
                driverOperations.GetIntegerAttribute(channelParameters, _attributeId, contextSpecifier, out value);
            }
        }

        #endregion
    }
}
