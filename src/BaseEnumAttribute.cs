using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Instrument = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// An abstract enum property on which specialized enum properties are based.
    /// </summary>
    /// <typeparam name="TEnumType">The type of the enum type.</typeparam>
    [SuppressMessage("NIRule", "NIRULE0002:FileLevelDocumentation", Justification = "Existing code before documentation standards. Document when modified.")]
    public abstract class BaseEnumAttribute<TEnumType> : EnumAttribute<TEnumType>, IEnumAttribute<TEnumType>
    {
        #region Property data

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

        /// <summary>
        /// Kept apart from the current value so ResetValueToDefault can restore the value given at
        /// construction after the user changes it.
        /// </summary>
        private TEnumType _defaultValue;

        #endregion

        #region Construction / destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseEnumAttribute{TEnumType}"/> class.
        /// </summary>
        /// <param name="accessBehavior">The access behavior.</param>
        /// <param name="updateBehavior">The update behavior.</param>
        /// <param name="helpSource">The help source.</param>
        /// <param name="supportedEnumValuePairs">The supported enum value pairs.</param>
        /// <param name="value">The value.</param>
        /// <param name="label">The label.</param>
        /// <param name="acceptsUserInput">if set to <c>true</c> [accepts user input].</param>
        protected BaseEnumAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource,
                                 IDictionary<TEnumType, IEnumValueInformation> supportedEnumValuePairs, TEnumType value, string label,
                                 bool acceptsUserInput)
            : base(accessBehavior, updateBehavior, helpSource, supportedEnumValuePairs, value, acceptsUserInput)
        {
            // Initialize runs after the base constructor, so its MarkClean clears any change
            // flagged while the base set up the value.
            Initialize(label, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseEnumAttribute{TEnumType}"/> class.
        /// </summary>
        /// <param name="that">That.</param>
        protected BaseEnumAttribute(BaseEnumAttribute<TEnumType> that)
            : base(that)
        {
            // The copy takes the source's default, not its current value, so resetting a copy
            // restores the original construction value.
            Initialize(that.Label, that._defaultValue);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Configures the attribute of the instrument using the specified channel.
        /// </summary>
        /// <param name="driverOperations">The driver operations.</param>
        /// <param name="channelParameters">The driver channel parameters.</param>
        public abstract void Configure(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters);

        /// <summary>
        /// Configures the attribute of the instrument using the specified channel.
        /// </summary>
        /// <param name="driverOperations">The driver operations.</param>
        /// <param name="channelParameters">The driver channel parameters.</param>
        /// <param name="contextSpecifier">The context specifier.</param>
        public abstract void Configure(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters, string contextSpecifier);

        /// <summary>Queries the value of the attribute in the instrument using the specified channel.</summary>
        /// <param name="driverOperations">The driver operations.</param>
        /// <param name="channelParameters">The driver channel parameters.</param>
        public abstract void Query(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters);

        /// <summary>Queries the value of the attribute in the instrument using the specified channel.</summary>
        /// <param name="driverOperations">The driver operations.</param>
        /// <param name="channelParameters">The driver channel parameters.</param>
        /// <param name="queryDesired">if set to <c>true</c> force querying the desired value regardless of whether the attribute supports caching or not.</param>
        public abstract void Query(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters, bool queryDesired);

        /// <summary>Queries the value of the attribute in the instrument using the specified channel.</summary>
        /// <param name="driverOperations">The driver operations.</param>
        /// <param name="channelParameters">The driver channel parameters.</param>
        /// <param name="queryDesired">if set to <c>true</c> [query desired].</param>
        /// <param name="contextSpecifier">The context specifier.</param>
        public abstract void Query(Instrument.IDriverOperations driverOperations, IChannelParameters channelParameters, bool queryDesired, string contextSpecifier);

        /// <summary>Duplicates this enum attribute.</summary>
        /// <returns>A duplicate of this instance.</returns>
        public abstract IEnumAttribute<TEnumType> DuplicateEnum();

        #endregion

        #region Object overrides

        /// <summary>Duplicates this instance.</summary>
        /// <returns>A duplicate of this instance.</returns>
        Instrument.IDriverAttribute Instrument.IDriverAttribute.Duplicate()
        {
            // Sends the untyped interface call to the subclass's typed DuplicateEnum so that each
            // subclass decides what is copied.
            return DuplicateEnum();
        }

        #endregion

        #region Attribute creation methods

        /// <summary>
        /// Creates a view model for this attribute.
        /// </summary>
        /// <param name="attributeUpdateStrategy">The attribute update strategy.</param>
        /// <param name="parent">The parent.</param>
        public override IViewModelAttribute CreateViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent)
        {
            // The view model always uses the integer element list control, whatever the enum's
            // underlying type.
            return CreateEnumViewModelAttribute(attributeUpdateStrategy, parent, Label, EnumControlType.IntegerElementList);
        }

        #endregion

        /// <summary>
        /// Updates the current value back to its default value discarding irreversible changes.
        /// </summary>
        public void ResetValueToDefault()
        {
            // ForceCurrentValue is used instead of the setter so the default is applied even where
            // a plain assignment would not take it.
            ForceCurrentValue(_defaultValue);
        }

        /// <summary>
        /// Shared by both constructors; it must run last in each so that the new attribute starts
        /// clean.
        /// </summary>
        private void Initialize(string label, TEnumType value)
        {
            Label = label;
            _defaultValue = value;
            
            // Setting the label and default would otherwise leave a new or copied attribute marked
            // as changed.
            MarkClean();
        }
    }
}
