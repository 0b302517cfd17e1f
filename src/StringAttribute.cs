using System;
using System.Diagnostics.CodeAnalysis;
using UpdateBehavior = NationalInstruments.InstrumentFramework.UpdateBehavior;
using Instrument = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>String attribute class.</summary>
    [SuppressMessage("NIRule", "NIRULE0002:FileLevelDocumentation", Justification = "Existing code before documentation standards. Document when modified.")]
    public sealed class StringAttribute : Instrument.StringAttribute, IStringAttribute
    {
        /// <summary>
        /// The construction value that ResetValueToDefault restores.
        /// </summary>
        private string _defaultValue;
        /// <summary>
        /// Used directly in driver string calls; there is no driver-operations object for strings.
        /// </summary>
        private int _attributeId;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StringAttribute"/> class.
        /// </summary>
        /// <param name="accessBehavior">The access behavior.</param>
        /// <param name="updateBehavior">The update behavior.</param>
        /// <param name="helpSource">The help source.</param>
        /// <param name="value">The value.</param>
        /// <param name="attributeId">The attribute id.</param>
        /// <param name="label">The label.</param>
        public StringAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior,
                               IHelpSource helpSource, string value, int attributeId, string label)
            : base(accessBehavior, updateBehavior, helpSource, value)
        {
            // Initialize runs after the base constructor so that MarkClean comes last.
            Initialize(attributeId, label, value);
        }

        /// <summary>
        /// The copy constructor behind Duplicate; it keeps the same id and the original default.
        /// </summary>
        private StringAttribute(StringAttribute that)
            : base(that)
        {
            // The original default is copied, not the current value.
            Initialize(that._attributeId, that.Label, that._defaultValue);
        }

        #endregion

        /// <summary>
        /// Gets the grouping.
        /// </summary>
        /// <value>The grouping.</value>
        public string Grouping { get;} = string.Empty;

        /// <summary>
        /// Gets the tag.
        /// </summary>
        /// <value>The tag.</value>
        public string Tag { get; } = string.Empty;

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
			((IDriverOperations)driverOperations).SetStringAttribute(channelParameters, _attributeId, contextSpecifier, CurrentValue);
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
            string value;
            try
            {
                // The choice between desired and current reads is made here, not inside a
                // driver-operations object.
                if (queryDesired)
                    ((IDriverOperations)driverOperations).GetDesiredStringAttribute(channelParameters,
                        _attributeId, contextSpecifier, out value);
                else
                    ((IDriverOperations)driverOperations).GetStringAttribute(channelParameters,
                        _attributeId, contextSpecifier, out value);
            }
            catch (Exception)
            {
                // silently ignore any exception for querying.
                return;
            }
            // Reached only when the read succeeds.
            CurrentValue = value;
		}

		#endregion

		#region IStringAttribute

		/// <summary>Duplicates this instance.</summary>
		/// <returns>A duplicate of this instance.</returns>
		IStringAttribute IStringAttribute.Duplicate()
		{
			// The copy keeps the same attribute id and the original default.
			return new StringAttribute(this);
		}

		#endregion

		#region IDriverAttribute

		/// <summary>Duplicates this instance.</summary>
		/// <returns>A duplicate of this instance.</returns>
		Instrument.IDriverAttribute Instrument.IDriverAttribute.Duplicate()
		{
			// Both Duplicate interfaces lead to the same copy constructor.
			return ((IStringAttribute) this).Duplicate();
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
		private void Initialize(int attributeId, string label, string value)
        {
            _attributeId = attributeId;
            Label = label;
            _defaultValue = value;
            // Clears the change state so a new or copied attribute starts clean.
            MarkClean();
        }
    }
}
