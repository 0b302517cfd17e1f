using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.RFSigGen.Internal;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Represents an attribute that is accessed via strings. The attribute enumerates a set of strings.
    /// For example, the output waveform attribute is a string value from a specific enumerated set.
    /// </summary>
    public class StringEnumAttribute : BaseEnumAttribute<string>
    {
        #region Private members
        /// <summary>
        /// Used both ways: model values are mapped to driver strings before a set, and driver
        /// strings are mapped back after a get.
        /// </summary>
        private readonly IDriverValueConverter<string, string> _modelTypeToStringConverter;
        private readonly IAttributeDriverOperations<string> _attributeDriverOperations;
        /// <summary>
        /// When true, every query asks the driver for the desired value, whatever the caller
        /// passes.
        /// </summary>
        private readonly bool _alwaysQueriesDesired;
        #endregion Private members
        #region Internal interface to attribute
        /// <summary>
        /// Initializes a new instance of the StringEnumAttribute class.
        /// </summary>
        /// <param name="accessBehavior">The access behavior for this attribute value (standardApi, instrumentApi, optional).</param>
        /// <param name="updateBehavior">The update behavior for this attribute value (onTheFly, immediately, or onDownload).</param>
        /// <param name="helpSource">The help information for this attribute value.</param>
        /// <param name="supportedEnumValuePairs">The supported enumeration values.</param>
        /// <param name="modelTypeToStringConverter">This converter is used when converting the model value to a string for the driver. This shouldn't be null, use IdentityDriverValueConverter if no translation necessary.</param>
        /// <param name="value">The model stored value.</param>
        /// <param name="label">The user facing friendly name.</param>
        /// <param name="attributeDriverOperations">The driver attribute operations object.</param>
        /// <param name="alwaysQueriesDesired">True for a query to query the desired value from the driver for this attribute, false to only query the desired value if
        /// it is not supported.</param>
        /// <param name="acceptsUserInput">True if this attribute should present its UI and allow the user to change its value, false if it should not accept user input.</param>
        public StringEnumAttribute(AttributeAccessBehavior accessBehavior,
                                UpdateBehavior updateBehavior,
                                IHelpSource helpSource,
                                IDictionary<string, string> supportedEnumValuePairs,
                                IDriverValueConverter<string, string> modelTypeToStringConverter,
                                string value,
                                string label,
                                IAttributeDriverOperations<string> attributeDriverOperations,
                                bool alwaysQueriesDesired,
                                bool acceptsUserInput)
            : base(
                accessBehavior,
                updateBehavior,
                helpSource,
                EnumAttribute<string>.ConvertEnumStringPairsToInformationPairs(supportedEnumValuePairs),
                value,
                label,
                acceptsUserInput)
        {
            _modelTypeToStringConverter = modelTypeToStringConverter;
            _attributeDriverOperations = attributeDriverOperations;
            _alwaysQueriesDesired = alwaysQueriesDesired;
        }

        /// <summary>
        /// Copy constructor behind DuplicateEnum. The converter is duplicated, but the driver
        /// operations object is shared between the original and the copy.
        /// </summary>
        private StringEnumAttribute(StringEnumAttribute clone)
            : base(clone)
        {
            _modelTypeToStringConverter = clone._modelTypeToStringConverter.Duplicate();
            _attributeDriverOperations = clone._attributeDriverOperations;
            _alwaysQueriesDesired = clone._alwaysQueriesDesired;
        }
        /// <summary>
        /// Configures the attribute.
        /// </summary>
        /// <param name="driverOperations">The driver operations object.</param>
        /// <param name="channelParameters">The channel parameters used to configure the channel.</param>
        public override void Configure(
            InstrumentFramework.IDriverOperations driverOperations,
            IChannelParameters channelParameters)
        {
            // An empty context specifier selects no waveform context, matching what GetContext
            // returns for an empty name.
            Configure(driverOperations, channelParameters, "");
        }

        /// <summary>
        /// Configures the attribute.
        /// </summary>
        /// <param name="driverOperations">The driver operations object.</param>
        /// <param name="channelParameters">The channel parameters used to configure the channel.</param>
        /// <param name="contextSpecifier">The context specifier parameter.</param>
        public override void Configure(InstrumentFramework.IDriverOperations driverOperations, IChannelParameters channelParameters, string contextSpecifier)
        {
            // An unavailable attribute never writes to the driver.
            if (!Available)
                return;
            // A current value the converter does not know is sent to the driver unchanged, so
            // values added from driver readings still round-trip.
            string currentValueConverted = _modelTypeToStringConverter.ContainsModelValue(CurrentValue) ? _modelTypeToStringConverter.ConvertValueToDriver(CurrentValue) : CurrentValue;
            _attributeDriverOperations.SetAttributeValue((IDriverOperations)driverOperations, channelParameters, contextSpecifier, currentValueConverted);
        }

        /// <summary>
        /// Queries the attribute, always queries desired.
        /// </summary>
        /// <param name="driverOperations">The driver operations object.</param>
        /// <param name="channelParameters">The channel parameters used to configure the channel.</param>
        public override void Query(InstrumentFramework.IDriverOperations driverOperations, IChannelParameters channelParameters)
        {
            // Passes false, but the query still asks for the desired value when the attribute was
            // built with alwaysQueriesDesired.
            Query(driverOperations, channelParameters, false, "");
        }

        /// <summary>
        /// Queries the attribute.
        /// </summary>
        /// <param name="driverOperations">The driver operations object.</param>
        /// <param name="channelParameters">The channel parameters used to configure the channel.</param>
        /// <param name="queryDesired">Set to true to query the desired value for the driver.</param>
        public override void Query(InstrumentFramework.IDriverOperations driverOperations, IChannelParameters channelParameters, bool queryDesired)
        {
            Query(driverOperations, channelParameters, queryDesired, "");
        }

        /// <summary>
        /// Queries the attribute.
        /// </summary>
        /// <param name="driverOperations">The driver operations object.</param>
        /// <param name="channelParameters">The channel parameters used to configure the channel.</param>
        /// <param name="queryDesired">Set to true to query the desired value for the driver.</param>
        /// <param name="contextSpecifier">The context specifier parameter.</param>
        public override void Query(InstrumentFramework.IDriverOperations driverOperations, IChannelParameters channelParameters, bool queryDesired, string contextSpecifier)
        {
            // An unavailable attribute never reads from the driver, and CurrentValue keeps its old
            // value.
            if (!Available)
                return;
            try
            {
                // The caller can only turn desired-value queries on. It cannot turn them off when
                // the attribute is built to always query desired.
                bool queryDesiredActual = _alwaysQueriesDesired || queryDesired;
                string rawValue;

                _attributeDriverOperations.GetAttributeValue((IDriverOperations)driverOperations, channelParameters, contextSpecifier, queryDesiredActual, out rawValue);

                // The raw string doubles as the fallback, so a driver value the converter does not
                // know stays as read.
                string driverValueConverted = _modelTypeToStringConverter.ConvertValueFromDriver(rawValue, rawValue);

                // Setting a value outside the supported set could be rejected, so the driver's
                // value is added to the set first. Example: if the set holds "A" and "B" and the
                // driver reports "C", the set becomes A, B, C, and C is enabled.
                if (!(SupportedEnumValueInformationPairs.ContainsKey(driverValueConverted)))
                { // the current value is coming from the driver and should be supported
                    // The supported set is copied rather than added to in place, and the result is
                    // handed to UpdateSupportedEnumValueInformationPairs.
                    var supportedEnumValueInformationPairsAddition = new Dictionary<string, IEnumValueInformation>(SupportedEnumValueInformationPairs);
                    supportedEnumValueInformationPairsAddition.Add(driverValueConverted, new EnumValueInformation { Enabled = true, ValueAsString = driverValueConverted });
                    UpdateSupportedEnumValueInformationPairs(supportedEnumValueInformationPairsAddition);
                }
                // This runs only after the set contains the value. The order matters.
                CurrentValue = driverValueConverted;
            }
            catch (Exception ex) when (ExceptionHelper.ShouldExceptionBeCaught(ex))
            {
            }
        }

        /// <summary>
        /// Creates a duplicate of this enumeration attribute.
        /// </summary>
        /// <returns>The duplicate enumeration attribute</returns>
        public override IEnumAttribute<string> DuplicateEnum()
        {
            return new StringEnumAttribute(this);
        }

        #endregion Internal interface to attribute
    }
}
