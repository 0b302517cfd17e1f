using System;
using System.Diagnostics.CodeAnalysis;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RFSigGen.Internal;
using UpdateBehavior = NationalInstruments.InstrumentFramework.UpdateBehavior;
using Instrument = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>The double precision attribute class.</summary>
    [SuppressMessage("NIRule", "NIRULE0002:FileLevelDocumentation", Justification = "Existing code before documentation standards. Document when modified.")]
    public sealed class DoubleAttribute : Instrument.DoubleAttribute, IDoubleAttribute
    {
        /// <summary>
        /// Shared by reference with duplicates.
        /// </summary>
        private IAttributeDriverOperations<double> _attributeDriverOperations;
        /// <summary>
        /// The construction value that ResetValueToDefault restores.
        /// </summary>
        private double _defaultValue;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DoubleAttribute"/> class.
        /// </summary>
        /// <param name="accessBehavior">The access behavior.</param>
        /// <param name="updateBehavior">The update behavior.</param>
        /// <param name="helpSource">The help source.</param>
        /// <param name="minimum">The minimum.</param>
        /// <param name="maximum">The maximum.</param>
        /// <param name="value">The value.</param>
        /// <param name="attributeDriverOperations">The attribute driver operations.</param>
        /// <param name="label">The label.</param>
        /// <param name="interval">The interval.</param>
        /// <param name="valueFormatter">The value formatter.</param>
        public DoubleAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior,
                               IHelpSource helpSource, double minimum, double maximum,
                               double value, IAttributeDriverOperations<double> attributeDriverOperations,
                               string label, double interval, DoubleValueFormatter valueFormatter)
            : base(accessBehavior, updateBehavior, helpSource, minimum, maximum, value, interval, valueFormatter)
        {
            // Initialize runs after the base constructor so that MarkClean comes last.
            Initialize(attributeDriverOperations, label, value);
        }

        /// <summary>
        /// The copy constructor behind Duplicate; the copy keeps the source's original default.
        /// </summary>
        private DoubleAttribute(DoubleAttribute that)
            : base(that)
        {
            // The original default is copied, not the current value.
            Initialize(that._attributeDriverOperations, that.Label, that._defaultValue);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the grouping.
        /// </summary>
        /// <value>The grouping for an attribute.</value>
        public string Grouping { get; } = string.Empty;

        /// <summary>
        /// Gets the tag.
        /// </summary>
        /// <value>The tag.</value>
        /// <remarks>
        /// You can use this to store any additional information about the attribute that is not conveyed by its type or name.
        /// </remarks>
        public string Tag { get; } = string.Empty;

		#endregion

		#region IDriverAttribute

		/// <summary>
		/// Configures the attribute of the instrument using the specified channel.
		/// </summary>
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
			// When the attribute is unavailable the driver is not written.
			if (!Available)
				return;
			// The cast will throw if the driver operations do not implement the plug-in's
			// interface.
			_attributeDriverOperations.SetAttributeValue(
				(IDriverOperations) driverOperations, channelParameters, contextSpecifier, CurrentValue);
		}

		/// <summary>Queries the value of the attribute in the instrument using the specified channel.</summary>
		/// <param name="driverOperations">The driver operations.</param>
		/// <param name="channelParameters">The driver channel parameters.</param>
		public void Query(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters)
		{
			// A plain query reads the cached value in the global context.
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

        /// <summary>
        /// Queries the value of the attribute in the instrument using the specified channel.
        /// </summary>
        /// <param name="driverOperations">The driver operations.</param>
        /// <param name="channelParameters">The driver channel parameters.</param>
        /// <param name="queryDesired">if set to <c>true</c> [query desired].</param>
        /// <param name="contextSpecifier">The context specifier.</param>
        public void Query(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters, bool queryDesired, string contextSpecifier)
		{
			// When the attribute is unavailable the value and interval are left as they are.
			if (!Available)
				return;
            // The value is assigned only after the read succeeds.
            double value;
            // When the read fails the method returns early, so the interval is not recalculated
            // either.
            try
            {
                // queryDesired decides whether the desired value or the current value is read.
                _attributeDriverOperations.GetAttributeValue(
                    (IDriverOperations) driverOperations, channelParameters, contextSpecifier, queryDesired, out value);
            }
            catch (Exception)
            {
                // silently ignore any exception for querying.
                return;
            }
            // The value must be set before the interval update, because that update is based on
            // the current value.
            CurrentValue = value;
            // Update interval, associated to this attribute, based on current value
            UpdateIntervalBasedOnCurrentValue();
		}

		#endregion

		#region IDoubleAttribute

		/// <summary>Duplicates this instance.</summary>
		/// <returns>A duplicate of this instance.</returns>
		IDoubleAttribute IDoubleAttribute.Duplicate()
		{
			// The copy shares the driver operations and keeps the original default.
			return new DoubleAttribute(this);
		}

		#endregion

		#region Object overrides

		/// <summary>Duplicates this instance.</summary>
		/// <returns>A duplicate of this instance.</returns>
		Instrument.IDriverAttribute Instrument.IDriverAttribute.Duplicate()
		{
			// Both Duplicate interfaces lead to the same copy constructor.
			return ((IDoubleAttribute) this).Duplicate();
		}

        /// <summary>
        /// Creates a view model for this attribute.
        /// </summary>
        /// <param name="attributeUpdateStrategy">The attribute update strategy.</param>
        /// <param name="parent">The parent.</param>
        public override IViewModelAttribute CreateViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent)
        {
            // The view model uses the max-decimal, adaptive-step text box mode for this
            // attribute's numeric box.
            return CreateDoubleViewModelAttribute(attributeUpdateStrategy, parent, Label, NumericTextBoxInteractionModes.MaxDecimalAndAdaptiveStep);
        }

        /// <summary>
        /// Updates the current value back to its default value discarding irreversible changes.
        /// </summary>
        public void ResetValueToDefault()
        {
            // Forces the construction default; the instrument is not written until the next
            // Configure.
            ForceCurrentValue(_defaultValue);
        }

        #endregion

        /// <summary>
        /// Shared by both constructors; MarkClean must come last.
        /// </summary>
        private void Initialize(IAttributeDriverOperations<double> attributeDriverOperations, string label, double value)
        {
            // The reference is shared, not copied.
            _attributeDriverOperations = attributeDriverOperations;
            Label = label;
            _defaultValue = value;
            
            // Clears the change state so a new or copied attribute starts clean.
            MarkClean();
        }
    }
}
