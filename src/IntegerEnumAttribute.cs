using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using NationalInstruments.Core;
using Instrument = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// An integer-based enum attribute class
    /// </summary>
    /// <typeparam name="TEnumType">The type of the enum type.</typeparam>
    /// <seealso cref="NationalInstruments.InstrumentFramework.RFSigGen.BaseEnumAttribute&lt;TEnumType&gt;" />
    [SuppressMessage("NIRule", "NIRULE0002:FileLevelDocumentation", Justification = "Existing code before documentation standards. Document when modified.")]
    public class IntegerEnumAttribute<TEnumType> : BaseEnumAttribute<TEnumType>
    {
        #region Fields

        /// <summary>
        /// Maps each enum value to and from the driver's integer, in both directions.
        /// </summary>
        private readonly IDriverValueConverter<TEnumType, int> _modelTypeToIntegerConverter;
        /// <summary>
        /// Read-only and shared with copies.
        /// </summary>
        private readonly IAttributeDriverOperations<int> _attributeDriverOperations;
        /// <summary>
        /// When true, every query reads the desired value, whatever the caller passes.
        /// </summary>
        private readonly bool _alwaysQueriesDesired;

        #endregion

        #region Construction / Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="IntegerEnumAttribute{TEnumType}"/> class.
        /// </summary>
        /// <param name="accessBehavior">The access behavior.</param>
        /// <param name="updateBehavior">The update behavior.</param>
        /// <param name="helpSource">The help source.</param>
        /// <param name="supportedEnumValuePairs">The supported enum value pairs.</param>
        /// <param name="modelTypeToIntegerConverter">The model type to integer converter.</param>
        /// <param name="value">The value.</param>
        /// <param name="label">The label.</param>
        /// <param name="attributeDriverOperations">The attribute driver operations.</param>
        /// <param name="alwaysQueriesDesired">if set to <c>true</c> [always queries desired].</param>
        /// <param name="acceptsUserInput">if set to <c>true</c> [accepts user input].</param>
        public IntegerEnumAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior,
            IHelpSource helpSource, IDictionary<TEnumType, string> supportedEnumValuePairs,
            IDriverValueConverter<TEnumType, int> modelTypeToIntegerConverter, TEnumType value, string label,
            IAttributeDriverOperations<int> attributeDriverOperations, bool alwaysQueriesDesired, bool acceptsUserInput)
            : base(accessBehavior, updateBehavior, helpSource, ConvertEnumStringPairsToInformationPairs(supportedEnumValuePairs),
                value, label, acceptsUserInput)
        {
            // These fields are set after the base constructor has run, so the base constructor
            // must not call Configure or Query.
            _modelTypeToIntegerConverter = modelTypeToIntegerConverter;
            _attributeDriverOperations = attributeDriverOperations;
            _alwaysQueriesDesired = alwaysQueriesDesired;
        }

        /// <summary>
        /// The copy constructor behind DuplicateEnum.
        /// </summary>
        private IntegerEnumAttribute(IntegerEnumAttribute<TEnumType> clone)
            : base(clone)
        {
            // The converter is duplicated, not shared, so a copy never uses the source's converter
            // object.
            _modelTypeToIntegerConverter = clone._modelTypeToIntegerConverter.Duplicate();
            // The driver operations are shared; only the converter gets its own copy.
            _attributeDriverOperations = clone._attributeDriverOperations;
            _alwaysQueriesDesired = clone._alwaysQueriesDesired;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Configures the attribute of the instrument using the specified channel.
        /// </summary>
        /// <param name="driverOperations">The driver operations.</param>
        /// <param name="channelParameters">The driver channel parameters.</param>
        public override void Configure(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters)
        {
            // An empty context specifier is passed for the global context.
            Configure(driverOperations, channelParameters, string.Empty);
        }

        /// <summary>
        /// Configures the attribute of the instrument using the specified channel.
        /// </summary>
        /// <param name="driverOperations">The driver operations.</param>
        /// <param name="channelParameters">The driver channel parameters.</param>
        /// <param name="contextSpecifier">The context specifier.</param>
        public override void Configure(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters, string contextSpecifier)
        {
            // When the attribute is unavailable the driver is not written.
            if (!Available)
                return;
            // The enum value is converted to the driver's integer just before it is written.
            _attributeDriverOperations.SetAttributeValue(
                (IDriverOperations)driverOperations, channelParameters, contextSpecifier, _modelTypeToIntegerConverter.ConvertValueToDriver(CurrentValue));
        }

        /// <summary>Queries the value of the attribute in the instrument using the specified channel.</summary>
        /// <param name="driverOperations">The driver operations.</param>
        /// <param name="channelParameters">The driver channel parameters.</param>
        public override void Query(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters)
        {
            // A plain query still reads the desired value when alwaysQueriesDesired is set.
            Query(driverOperations, channelParameters, false, string.Empty);
        }

        /// <summary>Queries the value of the attribute in the instrument using the specified channel.</summary>
        /// <param name="driverOperations">The driver operations.</param>
        /// <param name="channelParameters">The driver channel parameters.</param>
        /// <param name="queryDesired">if set to <c>true</c> force querying the desired value regardless of whether the attribute supports caching or not.</param>
        public override void Query(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters, bool queryDesired)
        {
            // An empty context specifier is passed for the global context.
            Query(driverOperations, channelParameters, queryDesired, string.Empty);
        }

        /// <summary>
        /// Queries the value of the attribute in the instrument using the specified channel.
        /// </summary>
        /// <param name="driverOperations">The driver operations.</param>
        /// <param name="channelParameters">The driver channel parameters.</param>
        /// <param name="queryDesired">if set to <c>true</c> [query desired].</param>
        /// <param name="contextSpecifier">The context specifier.</param>
        public override void Query(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters, bool queryDesired, string contextSpecifier)
        {
            // When the attribute is unavailable, CurrentValue keeps its last value.
            if (!Available)
                return;
            // A failure in the read or in the conversion leaves CurrentValue unchanged, but only
            // for exceptions the helper marks as catchable.
            try
            {
                // Either flag is enough to read the desired value.
                var queryDesiredActual = _alwaysQueriesDesired || queryDesired;
                // The raw value is an integer, which is converted back to the enum below.
                _attributeDriverOperations.GetAttributeValue(
                    (IDriverOperations)driverOperations, channelParameters, contextSpecifier, queryDesiredActual, out var value);
                // If the integer has no matching enum value and the conversion throws, the
                // assignment does not happen.
                CurrentValue = _modelTypeToIntegerConverter.ConvertValueFromDriver(value);
            }
            catch (Exception ex) when (ExceptionHelper.ShouldExceptionBeCaught(ex))
            {
                // silently ignore any exception for querying.
            }
        }

        /// <summary>Duplicates this enum attribute.</summary>
        /// <returns>A duplicate of this instance.</returns>
        public override IEnumAttribute<TEnumType> DuplicateEnum()
        {
            // The copy uses the private constructor, which duplicates the converter.
            return new IntegerEnumAttribute<TEnumType>(this);
        }

        #endregion
    }
}
