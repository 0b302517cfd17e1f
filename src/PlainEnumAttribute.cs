using System.Collections.Generic;
using Instrument = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// An enum attribute that only the panel keeps, such as the run/stop state or the generation
    /// status: no driver attribute is behind it, so configuring and querying leave it as it is.
    /// </summary>
    /// <typeparam name="TEnumType">The type of the enum values.</typeparam>
    public class PlainEnumAttribute<TEnumType> : BaseEnumAttribute<TEnumType>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlainEnumAttribute{TEnumType}"/> class.
        /// </summary>
        /// <param name="accessBehavior">The access behavior.</param>
        /// <param name="updateBehavior">The update behavior.</param>
        /// <param name="helpSource">The help source.</param>
        /// <param name="supportedEnumValuePairs">The supported values with their display strings.</param>
        /// <param name="value">The value.</param>
        public PlainEnumAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource,
            IDictionary<TEnumType, string> supportedEnumValuePairs, TEnumType value)
            : base(accessBehavior, updateBehavior, helpSource, ConvertEnumStringPairsToInformationPairs(supportedEnumValuePairs),
                value, string.Empty, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlainEnumAttribute{TEnumType}"/> class as a copy.
        /// </summary>
        /// <param name="clone">The attribute copied.</param>
        protected PlainEnumAttribute(PlainEnumAttribute<TEnumType> clone)
            : base(clone)
        {
        }

        /// <inheritdoc/>
        public override void Configure(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters)
        {
        }

        /// <inheritdoc/>
        public override void Configure(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters, string contextSpecifier)
        {
        }

        /// <inheritdoc/>
        public override void Query(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters)
        {
        }

        /// <inheritdoc/>
        public override void Query(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters, bool queryDesired)
        {
        }

        /// <inheritdoc/>
        public override void Query(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters, bool queryDesired, string contextSpecifier)
        {
        }

        /// <inheritdoc/>
        public override IEnumAttribute<TEnumType> DuplicateEnum()
        {
            return new PlainEnumAttribute<TEnumType>(this);
        }
    }
}
