using System;
using System.Diagnostics.CodeAnalysis;

#nullable enable

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// Attribute driver operations for attributes that use double get and set driver functionality.
    /// </summary>
    internal sealed class DoubleAttributeDriverOperations : IAttributeDriverOperations<double>
    {
        /// <summary>
        /// Driver attribute ID passed unchanged to every get and set call.
        /// </summary>
        private readonly int _attributeId;

        /// <summary>
        /// Initializes a new instance of the <see cref="DoubleAttributeDriverOperations"/> class.
        /// </summary>
        /// <param name="attributeId">Driver attribute ID associated with this attribute.</param>
        public DoubleAttributeDriverOperations(int attributeId)
        {
            _attributeId = attributeId;
        }

        /// <inheritdoc/>
        public void SetAttributeValue(IDriverOperations driverOperations, IChannelParameters channelParameters, string contextSpecifier, double value)
        {
            driverOperations.SetDoubleAttribute(channelParameters, _attributeId, contextSpecifier, value);
        }

        /// <inheritdoc/>
        public void GetAttributeValue(IDriverOperations driverOperations, IChannelParameters channelParameters, string contextSpecifier, bool queryDesired, out double value)
        {
            // The desired value is the one requested, read through a separate driver call from the
            // one that returns the current value.
            if (queryDesired)
            {
                driverOperations.GetDesiredDoubleAttribute(channelParameters, _attributeId, contextSpecifier, out value);
                // Return here so the desired value is not overwritten by the current-value query
                // below.
                return;
            }

            driverOperations.GetDoubleAttribute(channelParameters, _attributeId, contextSpecifier, out value);
        }
    }
}
