/*
 * Reads and writes one string-valued driver attribute, identified by the integer id given at
 * construction, by forwarding to the matching IDriverOperations string calls.
 */
using System.ComponentModel.Composition;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// Driver-specific operations for setting and getting a string enum attribute value.
    /// </summary>
    internal sealed class StringEnumAttributeDriverOperations : IAttributeDriverOperations<string>
    {
        private readonly int _attributeId;

        public StringEnumAttributeDriverOperations(int attributeId)
        {
            _attributeId = attributeId;
        }

        /// <summary>
        /// Writes the value as given; no check against allowed enum strings happens here.
        /// </summary>
        public void SetAttributeValue(IDriverOperations driverOperations, IChannelParameters channelParameters, string contextSpecifier, string value)
        {
            driverOperations.SetStringAttribute(channelParameters, _attributeId, contextSpecifier, value);
        }

        /// <summary>
        /// When queryDesired is true the value comes from GetDesiredStringAttribute, otherwise from
        /// GetStringAttribute; both fill value through the out parameter.
        /// </summary>
        public void GetAttributeValue(IDriverOperations driverOperations, IChannelParameters channelParameters, string contextSpecifier, bool queryDesired, out string value)
        {
            if (queryDesired)
            {
                driverOperations.GetDesiredStringAttribute(channelParameters, _attributeId, contextSpecifier, out value);
            }
            else
            {
                driverOperations.GetStringAttribute(channelParameters, _attributeId, contextSpecifier, out value);
            }
        }
    }
}
