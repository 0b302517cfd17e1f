using System;
using System.Diagnostics.CodeAnalysis;
using NationalInstruments.InstrumentFramework.RFSigGen.Internal;
using NationalInstruments.InstrumentFramework.Specifications.Internal;
using UpdateBehavior = NationalInstruments.InstrumentFramework.UpdateBehavior;
using Instrument = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// The integer attribute class.
    /// </summary>
    [SuppressMessage("NIRule", "NIRULE0002:FileLevelDocumentation", Justification = "Existing code before documentation standards. Document when modified.")]
    public sealed class IntegerAttribute : Instrument.IntegerAttribute, IIntegerAttribute
    {
        /// <summary>
        /// May be integer or long driver operations, depending on which factory method built the
        /// attribute.
        /// </summary>
        private IAttributeDriverOperations<long> _attributeDriverOperations;
        /// <summary>
        /// The construction value that ResetValueToDefault restores.
        /// </summary>
        private long _defaultValue;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IntegerAttribute"/> class.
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
        public IntegerAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior,
                                IHelpSource helpSource, long minimum, long maximum,
                                long value, IAttributeDriverOperations<long> attributeDriverOperations, string label,
                                long interval, INumericValueFormatter valueFormatter)
            : base(accessBehavior, updateBehavior, helpSource, minimum, maximum, value, interval, valueFormatter)
        {
            // Initialize runs after the base constructor so that MarkClean comes last.
            Initialize(attributeDriverOperations, label, value);
        }

        /// <summary>
        /// The copy constructor behind Duplicate.
        /// </summary>
        private IntegerAttribute(IntegerAttribute that)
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
			// The long value is handed to the driver operations, which decide how it is written to
			// the driver.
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
			// When the attribute is unavailable, CurrentValue keeps its last value.
			if (!Available)
				return;
            // The value is assigned only after the read succeeds.
            long value;
            // Any read failure is swallowed and the attribute is left unchanged.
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
            // Unlike the double attribute, no interval is updated after an integer read.
            CurrentValue = value;
		}

		#endregion

		#region IIntegerAttribute

		/// <summary>Duplicates this instance.</summary>
		/// <returns>A duplicate of this instance.</returns>
		IIntegerAttribute IIntegerAttribute.Duplicate()
		{
			// The copy shares the driver operations and keeps the original default.
			return new IntegerAttribute(this);
		}

		#endregion

		#region Object overrides

		/// <summary>Duplicates this instance.</summary>
		/// <returns>A duplicate of this instance.</returns>
		Instrument.IDriverAttribute Instrument.IDriverAttribute.Duplicate()
		{
			// Both Duplicate interfaces lead to the same copy constructor.
			return ((IIntegerAttribute) this).Duplicate();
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
        private void Initialize(IAttributeDriverOperations<long> attributeDriverOperations, string label, long value)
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
