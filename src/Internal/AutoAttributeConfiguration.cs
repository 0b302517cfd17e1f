/*
 * Pairs a primary driver attribute with an Auto checkbox attribute and keeps the two in step on
 * the driver and in the UI. The checkbox uses AutoBooleanAttributeDriverOperations bound to the
 * primary's attribute ID. Checking the box therefore resets the primary on the driver, and the
 * box's value is read back from the primary's user-authored flag. Configure and Query act on both
 * attributes, then refresh the primary's UserAuthored access modifier from the checkbox. Duplicate
 * builds a new instance from duplicates of both attributes.
 */
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// Represents a pair of attributes on the UI:
    /// A Boolean attribute with a checkbox control allowing the user to indicate whether the Auto behavior should be used
    /// A primary attribute of any type is disabled when the checkbox is checked.
    /// If the checkbox is unchecked, the primary attribute is configured to the new value and its Owned access is
    /// restored to whatever it was prior to the first time the checkbox was checked.
    /// </summary>
    internal sealed class AutoAttributeConfiguration : IAutoAttributeConfiguration
    {
        /// <summary>
        /// The checkbox is built from primaryAttributeInfo, so its driver reads and resets act on
        /// that info's attribute ID.
        /// </summary>
        public AutoAttributeConfiguration(IAttributeInfo primaryAttributeInfo, IDriverAttribute primaryAttribute)
        {
            PrimaryAttribute = primaryAttribute;
            AutoBooleanAttribute = CreateAutoBooleanAttribute(primaryAttributeInfo);
        }

        private AutoAttributeConfiguration(AutoAttributeConfiguration clone)
        {
            // The cast requires the primary's Duplicate to return an IDriverAttribute; any other
            // type raises InvalidCastException.
            PrimaryAttribute = (IDriverAttribute)clone.PrimaryAttribute.Duplicate();
            AutoBooleanAttribute = clone.AutoBooleanAttribute.Duplicate();
        }

        /// <inheritdoc/>
        public bool Available => PrimaryAttribute.Available;

        /// <inheritdoc/>
        public IDriverAttribute PrimaryAttribute { get; }

        /// <summary>
        /// True means Auto is checked; it starts true, so a new pair begins in Auto.
        /// </summary>
        private IBooleanAttribute AutoBooleanAttribute { get; }

        #region IAutoAttributeConfiguration Methods

        /// <inheritdoc/>
        public IAutoAttributeConfiguration Duplicate()
        {
            return new AutoAttributeConfiguration(this);
        }

        /// <inheritdoc/>
        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            // The primary comes first and the checkbox second; both are reported so that both are
            // synchronized.
            return new List<IAttribute>
                       {
                           PrimaryAttribute,
                           AutoBooleanAttribute
                       };
        }

        /// <inheritdoc/>
        public void AddViewModelAttribute(IViewModelAttributeBuilder viewModelAttributeBuilder)
        {
            // Builds the primary's default view model attribute for the composite item; callers
            // with their own primary view model use the other overload.
            var primaryViewModelAttribute =
                PrimaryAttribute.CreateViewModelAttribute(
                    viewModelAttributeBuilder.AttributeUpdater, viewModelAttributeBuilder.Parent);

            AddViewModelAttribute(viewModelAttributeBuilder, primaryViewModelAttribute);
        }

        /// <inheritdoc/>
        public void AddViewModelAttribute(
            IViewModelAttributeBuilder viewModelAttributeBuilder,
            IViewModelAttribute primaryViewModelAttribute)
        {
            // The primary view model and the checkbox are added as one composite item rather than
            // as two separate items.
            viewModelAttributeBuilder.AddAutoBooleanCompositeItem(primaryViewModelAttribute, AutoBooleanAttribute);
        }

        /// <inheritdoc/>
        public void Configure(
            IDriverOperations driverOperations,
            IChannelParameters channelParameters,
            IEnumerable<IAttribute> changedAttributes)
        {
            // Forwards to the overload that takes a context specifier.
            Configure(driverOperations, channelParameters, changedAttributes, "");
        }

        /// <inheritdoc/>
        public void Configure(
            IDriverOperations driverOperations,
            IChannelParameters channelParameters,
            IEnumerable<IAttribute> changedAttributes,
            string contextSpecifier)
        {
            // A changed primary is written first, before the checkbox is handled.
            if (changedAttributes.Contains(PrimaryAttribute))
            {
                PrimaryAttribute.Configure(driverOperations, channelParameters, contextSpecifier);
            }

            if (changedAttributes.Contains(AutoBooleanAttribute))
            {
                // Writing true resets the primary attribute on the driver, and writing false sends
                // nothing for the checkbox itself.
                AutoBooleanAttribute.Configure(driverOperations, channelParameters, contextSpecifier);

                if (!AutoBooleanAttribute.CurrentValue)
                {
                    // Unchecking Auto writes the primary's current value after the checkbox write;
                    // if the primary also changed, it is written a second time here.
                    PrimaryAttribute.Configure(driverOperations, channelParameters, contextSpecifier);
                }
            }

            // Runs on every call, even when neither attribute is in changedAttributes.
            UpdateAttributeAccessModifiers();
        }

        /// <inheritdoc/>
        public void Query(IDriverOperations driverOperations, IChannelParameters channelParameters, BatchedAttributeSetter attributeSetter, bool queryDesired)
        {
            Query(driverOperations, channelParameters, attributeSetter, queryDesired, "");
        }

        /// <inheritdoc/>
        public void Query(IDriverOperations driverOperations, IChannelParameters channelParameters, BatchedAttributeSetter attributeSetter, bool queryDesired, string contextSpecifier)
        {
            // The primary is read before the checkbox, and the modifier is then refreshed from the
            // checkbox value just read.
            PrimaryAttribute.Query(driverOperations, channelParameters, queryDesired, contextSpecifier);
            AutoBooleanAttribute.Query(driverOperations, channelParameters, queryDesired, contextSpecifier);

            UpdateAttributeAccessModifiers();
        }

        /// <inheritdoc/>
        public bool IsUserAuthored()
        {
            // User authored is the inverse of Auto: a false checkbox means the primary holds a
            // user-set value.
            return !AutoBooleanAttribute.CurrentValue;
        }

        /// <inheritdoc/>
        public void MarkNotAvailable()
        {
            // Both halves of the pair are marked, not only the primary.
            PrimaryAttribute.MarkNotAvailable();
            AutoBooleanAttribute.MarkNotAvailable();
        }

        #endregion IAutoAttributeConfiguration Methods

        #region Private Methods

        private void UpdateAttributeAccessModifiers()
        {
            // While auto is unchecked the UserAuthored modifier is added to the primary, and while
            // it is checked the modifier is removed.
            if (IsUserAuthored())
            {
                PrimaryAttribute.AddAccessModifier(AttributeAccessModifier.UserAuthored);
            }
            else
            {
                PrimaryAttribute.RemoveAccessModifier(AttributeAccessModifier.UserAuthored);
            }
        }

        private IBooleanAttribute CreateAutoBooleanAttribute(IAttributeInfo primaryAttributeInfo)
        {
            // Built with AutoBooleanAttributeDriverOperations on the primary's ID, so driver reads
            // and writes go through the primary's user-authored flag and reset rather than a
            // boolean property.
            return new BooleanAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly, 
                UpdateBehavior.ExternallyModified,
                new HelpSource(HelpIdentifier.AutoAttributeReset), 
                value: true,
                attributeDriverOperations: new AutoBooleanAttributeDriverOperations(primaryAttributeInfo.AttributeId),
                label: string.Empty,
                trueValueAsString: InstrumentFramework.Resources.Strings.True,
                falseValueAsString: InstrumentFramework.Resources.Strings.False);
        }

        #endregion Private Methods
    }
}
