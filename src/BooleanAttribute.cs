using System;
using System.Diagnostics.CodeAnalysis;
using NationalInstruments.InstrumentFramework.RFSigGen.Internal;
using Instrument = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>Attribute of boolean type.</summary>
    [SuppressMessage("NIRule", "NIRULE0002:FileLevelDocumentation", Justification = "Existing code before documentation standards. Document when modified.")]
    public sealed class BooleanAttribute : Instrument.BooleanAttribute, IBooleanAttribute
    {
        /// <summary>
        /// Shared by reference with copies made through Duplicate.
        /// </summary>
        private IAttributeDriverOperations<bool> _attributeDriverOperations;
        /// <summary>
        /// Holds the construction value for ResetValueToDefault; setting CurrentValue later never
        /// changes it.
        /// </summary>
        private bool _defaultValue;

        /// <summary>
        /// Gets the grouping.
        /// </summary>
        /// <value>The grouping.</value>
        public string Grouping { get; } = string.Empty;

        /// <summary>
        /// Gets the tag.
        /// </summary>
        /// <value>The tag.</value>
        public string Tag { get; } = string.Empty;

        /// <summary>Initializes a new instance of the <see cref="BooleanAttribute" /> class.</summary>
        /// <param name="accessBehavior">The access behavior.</param>
        /// <param name="updateBehavior">The update behavior.</param>
        /// <param name="helpSource">The help source.</param>
        /// <param name="value">The value.</param>
        /// <param name="attributeDriverOperations">The attribute driver operations.</param>
        /// <param name="label">The label.</param>
        /// <param name="trueValueAsString">The true value as string.</param>
        /// <param name="falseValueAsString">The false value as string.</param>
        public BooleanAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior,
                                IHelpSource helpSource, bool value, IAttributeDriverOperations<bool> attributeDriverOperations,
                                string label, string trueValueAsString, string falseValueAsString)
            : base(accessBehavior, updateBehavior, helpSource, value, trueValueAsString, falseValueAsString)
        {
            // Runs after the base constructor so the final MarkClean makes the new attribute start
            // clean.
            Initialize(attributeDriverOperations, label, value);
        }

        /// <summary>
        /// Used only by Duplicate; the copy shares the driver operations and keeps the source's
        /// original default.
        /// </summary>
        private BooleanAttribute(BooleanAttribute that)
            : base(that)
        {
            // That._defaultValue is passed rather than CurrentValue, so resetting a copy goes back
            // to the first default.
            Initialize(that._attributeDriverOperations, that.Label, that._defaultValue);
        }

        /// <summary>Configures the attribute of the instrument using the specified channel.</summary>
        /// <param name="driverOperations">The driver operations.</param>
        /// <param name="channelParameters">The driver channel parameters.</param>
        public void Configure(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters)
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
        public void Configure(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters, string contextSpecifier)
        {
            // When the attribute is unavailable the driver is never written, and nothing signals
            // that the write was skipped.
            if (!Available)
                return;
            // The cast will throw if the framework passes driver operations that do not implement
            // the plug-in's interface.
            _attributeDriverOperations.SetAttributeValue(
                (IDriverOperations)driverOperations, channelParameters, contextSpecifier, CurrentValue);
        }

        /// <summary>Queries the value of the attribute in the instrument using the specified channel.</summary>
        /// <param name="driverOperations">The driver operations.</param>
        /// <param name="channelParameters">The driver channel parameters.</param>
        public void Query(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters)
        {
            // A plain query reads the cached value, not the desired value, in the global context.
            Query(driverOperations, channelParameters, false, string.Empty);
        }

        /// <summary>Queries the value of the attribute in the instrument using the specified channel.</summary>
        /// <param name="driverOperations">The driver operations.</param>
        /// <param name="channelParameters">The driver channel parameters.</param>
        /// <param name="queryDesired">if set to <c>true</c> force querying the desired value regardless of whether the attribute supports caching or not.</param>
        public void Query(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters, bool queryDesired)
        {
            // An empty context specifier is passed for the global context.
            Query(driverOperations, channelParameters, queryDesired, string.Empty);
        }

        /// <summary>Queries the value of the attribute in the instrument using the specified channel.</summary>
        /// <param name="driverOperations">The driver operations.</param>
        /// <param name="channelParameters">The driver channel parameters.</param>
        /// <param name="queryDesired">if set to <c>true</c> [query desired].</param>
        /// <param name="contextSpecifier">The context specifier.</param>
        public void Query(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters, bool queryDesired, string contextSpecifier)
        {
            // When the attribute is unavailable, CurrentValue keeps its last value.
            if (!Available)
                return;
            // The value is assigned only after the read succeeds, so a failed read never
            // overwrites CurrentValue with a partial result.
            bool value;
            // Any read failure leaves the attribute unchanged and the exception is not passed on.
            try
            {
                // queryDesired tells the driver operations whether to return the desired value or
                // the current one.
                _attributeDriverOperations.GetAttributeValue(
                    (IDriverOperations)driverOperations, channelParameters, contextSpecifier, queryDesired,
                    out value);
            }
            catch (Exception)
            {
                // silently ignore any exception for querying.
                return;
            }
            // Setting through the property goes through the base class's normal value handling,
            // unlike ForceCurrentValue.
            CurrentValue = value;
        }

        #region IBooleanAttribute Members

        /// <summary>Duplicates this instance.</summary>
        /// <returns>A duplicate of this instance.</returns>
        IBooleanAttribute IBooleanAttribute.Duplicate()
        {
            // Duplicate uses the private copy constructor so the copy keeps the same default and
            // driver operations.
            return new BooleanAttribute(this);
        }

        #endregion

        #region IDriverAttribute Members

        /// <summary>Duplicates this instance.</summary>
        /// <returns>A duplicate of this instance.</returns>
        Instrument.IDriverAttribute Instrument.IDriverAttribute.Duplicate()
        {
            // Both Duplicate interfaces lead to the same copy constructor.
            return ((IBooleanAttribute)this).Duplicate();
        }

        /// <summary>
        /// Updates the current value back to its default value discarding irreversible changes.
        /// </summary>
        public void ResetValueToDefault()
        {
            // Restores the construction default even when it differs from what the instrument
            // holds; the driver is not written until the next Configure.
            ForceCurrentValue(_defaultValue);
        }

        #endregion

        /// <summary>
        /// Shared by both constructors; MarkClean must come last.
        /// </summary>
        private void Initialize(IAttributeDriverOperations<bool> attributeDriverOperations, string label, bool value)
        {
            // The reference is shared, not copied, between duplicates.
            _attributeDriverOperations = attributeDriverOperations;
            Label = label;
            _defaultValue = value;
            // Clears the change state so a new or copied attribute starts clean.
            MarkClean();
        }
    }
}
