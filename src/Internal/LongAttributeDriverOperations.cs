/*
 * Binds one driver attribute id to the generic attribute-operations interface for 64-bit integers.
 * Each set or get is forwarded to the matching long-valued method of IDriverOperations, together
 * with the caller's channel and context.
 */
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    internal sealed class LongAttributeDriverOperations : IAttributeDriverOperations<long>
    {
        /// <summary>
        /// Fixed at construction and passed unchanged with every forwarded call, so one instance
        /// always addresses the same driver attribute.
        /// </summary>
        private readonly int _attributeId;

        public LongAttributeDriverOperations(int attributeId)
        {
            _attributeId = attributeId;
        }

        public void SetAttributeValue(IDriverOperations driverOperations, IChannelParameters channelParameters, string contextSpecifier, long value)
        {
            driverOperations.SetLongAttribute(channelParameters, _attributeId, contextSpecifier, value);
        }

        public void GetAttributeValue(IDriverOperations driverOperations, IChannelParameters channelParameters, string contextSpecifier, bool queryDesired, out long value)
        {
            // queryDesired picks GetDesiredLongAttribute over GetLongAttribute; both fill value
            // through the out parameter.
            if (queryDesired)
            {
                driverOperations.GetDesiredLongAttribute(channelParameters, _attributeId, contextSpecifier, out value);
            }
            else
            {
                driverOperations.GetLongAttribute(channelParameters, _attributeId, contextSpecifier, out value);
            }
        }
    }
}
