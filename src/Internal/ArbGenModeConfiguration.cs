/*
 * Holds the repeat settings used while the generator is in Arb generation mode, and wraps an
 * IArbConfiguration that owns the rest of the Arb waveform settings. The constructor creates two
 * local attributes: a finite/continuous flag and a repeat count. It then caches them in lists that
 * Configure and Query walk before forwarding to the Arb configuration. Tier One building and the
 * TestStand export only forward to the Arb configuration. The repeat flag decides the Tier Two
 * layout, whether generation is initiated, and when it is stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;
using System.ComponentModel.Composition;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// Models the configuration when the instrument is in Generation mode Arb.
    /// </summary>
    internal sealed class ArbGenModeConfiguration
        : IGenerationModeConfiguration
    {
        #region Constants

        /// <summary>
        /// Item identifier shared by the Tier One section link and the single Tier Two list item,
        /// so both refer to the same Tier Two entry.
        /// </summary>
        private const string TierTwoItemIdentifier = @"RFSG_ArbGenMode";

        #endregion

        #region Private Fields
        /// <summary>
        /// Supplies the attribute IDs used when creating the two repeat attributes; a duplicate
        /// reuses the same instance.
        /// </summary>
        private readonly IArbGenModeAttributesInfo _arbGenModeAttributesInfo;
        /// <summary>
        /// Cached result of CollectSynchronizedAttributes; once it is set, that method returns it
        /// instead of building a new list.
        /// </summary>
        private readonly IEnumerable<IAttribute> _allAttributes;
        /// <summary>
        /// Cached list holding the repeat flag and repeat count; Configure and Query walk it, so
        /// only these two local attributes are written or read through it, not the Arb
        /// configuration's.
        /// </summary>
        private readonly IEnumerable<IAttribute> _arbGenModeConfigurationAttributes;
        /// <summary>
        /// Owns all remaining Arb waveform settings; UI building, export, configuration, query and
        /// control access are forwarded to it.
        /// </summary>
        private readonly IArbConfiguration _arbConfiguration;

        #endregion Private Fields
        #region ArbGenModeConfiguration

        /// <summary>
        /// Initializes a new instance of the <see cref="ArbGenModeConfiguration"/> class.
        /// </summary>
        public ArbGenModeConfiguration(IAllAttributesInfo allAttributesInfo, IArbConfiguration arbConfiguration)
        {
            _arbGenModeAttributesInfo = allAttributesInfo.ArbGenModeAttributesInfo;
            _arbConfiguration = arbConfiguration;

            // Both attributes must exist before the lists below are built, because the collectors
            // copy the current property values into their lists; reversing the order would cache
            // null entries.
            WaveformRepeatCountAttribute = CreateWaveformRepeatCountAttribute();
            IsWaveformRepeatCountFiniteAttribute = CreateIsWaveformRepeatCountFiniteAttribute();

            // Both caches are still null here, so each collector builds a fresh list; the Arb-mode
            // list is stored first, and the all-attributes list is then built from it.
            _arbGenModeConfigurationAttributes = CollectSynchronizedArbGenModeConfigurationAttributes();
            _allAttributes = CollectSynchronizedAttributes();
        }

        /// <summary>
        /// Copy constructor used by Duplicate(IArbConfiguration): the repeat attributes come from
        /// each attribute's Duplicate, and the Arb configuration is the caller's rather than the
        /// clone's.
        /// </summary>
        private ArbGenModeConfiguration(ArbGenModeConfiguration clone, IArbConfiguration arbConfiguration)
        {
            _arbGenModeAttributesInfo = clone._arbGenModeAttributesInfo;
            _arbConfiguration = arbConfiguration;

            WaveformRepeatCountAttribute = clone.WaveformRepeatCountAttribute.Duplicate();
            IsWaveformRepeatCountFiniteAttribute = clone.IsWaveformRepeatCountFiniteAttribute.Duplicate();

            // Same order as the public constructor, attributes first and then the cached lists, so
            // the lists hold the duplicated attributes.
            _arbGenModeConfigurationAttributes = CollectSynchronizedArbGenModeConfigurationAttributes();
            _allAttributes = CollectSynchronizedAttributes();
        }
        #endregion ArbGenModeConfiguration

        #region IRFSigGenConfiguration Methods

        /// <inheritdoc/>
        public bool IsInstrumentConfigurationComplete => _arbConfiguration.IsInstrumentConfigurationComplete;

        #endregion IRFSigGenConfiguration Methods
        #region Internal Properties
        /// <summary>
        /// True is shown as Finite and false as Continuous; its value shows or hides the repeat
        /// count in Tier Two and decides ShouldInitiate and ShouldStop.
        /// </summary>
        internal IBooleanAttribute IsWaveformRepeatCountFiniteAttribute { get; }

        /// <summary>
        /// Number of repetitions, created with minimum 1 and maximum int.MaxValue; it is only shown
        /// in Tier Two while the mode is Finite.
        /// </summary>
        internal IIntegerAttribute WaveformRepeatCountAttribute { get; }

        #endregion Internal Properties
        #region IGenerationModeConfiguration Methods

        /// <inheritdoc/>
        public void AddTierOneSettingsPanelViewModelAttributes(
            ISettingsPanelViewModelAttributeBuilder builder,
            IChannelViewModel channelViewModel)
        {
            // Links the Tier One section to the Arb item in the instrument-settings Tier Two
            // window, with the Arb settings help topic.
            var settingsPanelTierTwoInformation
                = SettingsPanelGroupTierTwoInformationFactory
                    .CreateSettingsPanelTierTwoInformation(
                        Constants.InstrumentSettingsTierTwoWindowIdentifier,
                        TierTwoItemIdentifier,
                        new HelpSource(HelpIdentifier.ArbSettings));

            // Items the Arb configuration adds inside this using block fall under the Arb waveform
            // section; no repeat attributes are added to Tier One.
            using (builder.AddSection(Strings.ArbWaveformHeader, settingsPanelTierTwoInformation))
            {
                _arbConfiguration.AddTierOneSettingsPanelViewModelAttributes(builder, channelViewModel);
            }
        }

        /// <inheritdoc/>
        public IEnumerable<IInstrumentPanelsTierTwoListItem> BuildTierTwoSettings(
            IAttributeUpdateStrategy updateStrategy,
            IChannelViewModel channelViewModel)
        {
            // The creator is a delegate, so the Tier Two attributes are built only when it runs,
            // and each run reads the repeat mode at that time.
            var attributeListCreator
                = CreateTierTwoViewModelAttributeListCreatorDelegate(updateStrategy, channelViewModel);

            // Arb mode contributes exactly one Tier Two item, titled with the Arb waveform header
            // and using the same identifier as the Tier One link.
            return new List<IInstrumentPanelsTierTwoListItem>
            {
                InstrumentPanelsTierTwoListItemFactory
                    .CreateInstrumentPanelsTierTwoListItem(
                        Strings.ArbWaveformHeader, TierTwoItemIdentifier, attributeListCreator),
            };
        }

        /// <inheritdoc/>
        public IEnumerable<IAttributeDisplayInformation> CollectAttributesForTestStandExport()
        {
            // Only the Arb configuration's attributes are exported; the repeat mode and count from
            // this class are not included.
            return _arbConfiguration.CollectAttributesForTestStandExport();
        }

        /// <inheritdoc/>
        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            // The constructor sets this cache, so every later call returns that same list
            // instance; the build path below runs only during construction.
            if (_allAttributes != null)
            {
                return _allAttributes;
            }

            // At construction the list holds just the two repeat attributes; the Arb
            // configuration's attributes are not added here.
            var synchronizedAttributes = new List<IAttribute>();
            synchronizedAttributes.AddRange(CollectSynchronizedArbGenModeConfigurationAttributes());
            return synchronizedAttributes;
        }

        /// <inheritdoc/>
        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange()
        {
            // Switching the repeat mode adds or removes the repeat count row in Tier Two, so a
            // change to this attribute needs a layout rebuild.
            return new List<IAttribute>
            {
                IsWaveformRepeatCountFiniteAttribute,
            };
        }

        /// <summary>
        /// Writes the changed repetition attributes, then hands the changes to the Arb
        /// configuration.
        /// </summary>
        public void Configure(IDriverOperations driverOperations, IChannelParameters channelParameters, IEnumerable<IAttribute> changedAttributes)
        {
            // Only attributes that are driver attributes and appear in changedAttributes are
            // written; for example, if only the repeat count changed, the mode flag is skipped.
            foreach (var attribute in _arbGenModeConfigurationAttributes.OfType<IDriverAttribute>().Where(changedAttributes.Contains))
            {
                attribute.Configure(driverOperations, channelParameters);
            }

            // The full change set, including attributes not owned here, is passed on so the Arb
            // configuration can write its own.
            _arbConfiguration.Configure(driverOperations, channelParameters, changedAttributes);
        }

        public IRFSigGenConfiguration Duplicate()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc/>
        public void Query(
            IDriverOperations driverOperations,
            IChannelParameters channelParameters,
            BatchedAttributeSetter attributeSetter,
            bool queryDesired,
            bool logDebugControlConfiguration)
        {
            // Unlike Configure, every local driver attribute is read back whatever changed, before
            // the Arb configuration runs its own query.
            foreach (var attribute in _arbGenModeConfigurationAttributes.OfType<IDriverAttribute>())
            {
                attribute.Query(driverOperations, channelParameters, queryDesired);
            }

            _arbConfiguration.Query(driverOperations, channelParameters, attributeSetter, queryDesired, logDebugControlConfiguration);
        }

        /// <inheritdoc/>
        public IRFSigGenConfiguration Duplicate(IArbConfiguration arbConfiguration)
        {
            // Uses the copy constructor, so the duplicate pairs duplicates of the repeat
            // attributes with the caller's Arb configuration.
            return new ArbGenModeConfiguration(this, arbConfiguration);
        }

        /// <inheritdoc/>
        public void ResetUIOnlyAttributes()
        {
        }

        /// <inheritdoc/>
        public bool ShouldInitiate(bool runStopButtonChanged)
        {
            // Continuous mode always initiates, and Finite mode initiates only when the run/stop
            // button changed. For example, Finite with runStopButtonChanged false gives false, and
            // Continuous with false gives true.
            return !IsWaveformRepeatCountFiniteAttribute.CurrentValue || runStopButtonChanged;
        }

        /// <inheritdoc/>
        public bool ShouldStop(GenerationStatus generationStatus)
        {
            // A stop is requested only once a finite run has finished: Finite with NotGenerating
            // gives true, and Continuous gives false for any status.
            return IsWaveformRepeatCountFiniteAttribute.CurrentValue
                && generationStatus == GenerationStatus.NotGenerating;
        }
        /// <inheritdoc/>
        public void Execute(
            IDriverOperations driverOperations,
            BatchedAttributeSetter batchedAttributeSetter,
            SourceIdentificationInformation sourceIdInfo)
        {
        }

        /// <inheritdoc/>
        public void UpdateInactiveInControllerModeAccess()
        {
            // In this mode the waveform controls are re-enabled through the Arb configuration,
            // with enabled fixed to true.
            _arbConfiguration.UpdateWaveformControlsAccessForGenerationMode(enabled: true);
        }

        #endregion IGenerationModeConfiguration Methods

        private IBooleanAttribute CreateIsWaveformRepeatCountFiniteAttribute()
        {
            // Starts as false, shown as Continuous, with true shown as Finite; it uses
            // DeviceSideAlteration, while the repeat count uses ExternallyModified.
            return AttributeFactory.CreateBooleanAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.DeviceSideAlteration,
                new HelpSource(HelpIdentifier.IsWaveformRepeatCountFinite),
                value: false,
                attributeId: _arbGenModeAttributesInfo.IsWaveformRepeatCountFiniteAttributeInfo.AttributeId,
                label: Strings.ArbWaveformRepeatMode,
                trueValueAsString: Strings.Finite,
                falseValueAsString: Strings.Continuous);
        }

        private IIntegerAttribute CreateWaveformRepeatCountAttribute()
        {
            // Unitless integer that defaults to 1, with minimum 1 and maximum int.MaxValue.
            return AttributeFactory.CreateIntegerAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.ExternallyModified,
                new HelpSource(HelpIdentifier.WaveformRepeatCount),
                UnitsFactory.CreateIntegerUnits(NationalInstruments.InstrumentFramework.Units.None),
                minimum: 1,
                maximum: int.MaxValue,
                value: 1,
                attributeId: _arbGenModeAttributesInfo.WaveformRepeatCountAttributeInfo.AttributeId,
                label: Strings.ArbWaveformRepeatCount);
        }

        private IEnumerable<IAttribute> CollectSynchronizedArbGenModeConfigurationAttributes()
        {
            // Returns the stored list once the constructor has set it, so Configure, Query and the
            // collectors share the same instances.
            if (_arbGenModeConfigurationAttributes != null)
            {
                return _arbGenModeConfigurationAttributes;
            }

            // The mode flag comes before the count, so Configure and Query handle the mode first.
            return new List<IAttribute> 
            {
                IsWaveformRepeatCountFiniteAttribute,
                WaveformRepeatCountAttribute,
            };
        }

        private ViewModelAttributeListCreatorDelegate
            CreateTierTwoViewModelAttributeListCreatorDelegate(
                IAttributeUpdateStrategy updateStrategy, IChannelViewModel channelViewModel)
        {
            // This delegate is executed when we create the TierTwo listbox
            return () =>
            {
                // A new builder is made on each run, so every invocation returns a fresh list
                // built from the current state.
                var childBuilder = new TierTwoViewModelAttributeBuilder(updateStrategy);
                _arbConfiguration.AddTierTwoArbWaveformViewModelAttributes(childBuilder, channelViewModel);
                // The repetition group from this class is added after the Arb waveform attributes
                // and before the IQ impairment, marker, advanced and delay attributes.
                AddTierTwoWaveformRepetitionViewModelAttributes(childBuilder);
                _arbConfiguration.AddTierTwoIQImpairmentsViewModelAttributes(childBuilder);
                _arbConfiguration.AddTierTwoMarkerViewModelAttributes(childBuilder);
                _arbConfiguration.AddTierTwoAdvancedViewModelAttributes(childBuilder);
                _arbConfiguration.AddTierTwoDelayViewModelAttributes(childBuilder);
                
                return childBuilder.ViewModelAttributes;
            };
        }

        /// <summary>
        /// The mode is always added as a multi-choice enum inside the repetition group, and the
        /// count is added only when the mode is Finite.
        /// </summary>
        private void AddTierTwoWaveformRepetitionViewModelAttributes(TierTwoViewModelAttributeBuilder builder)
        {
            using (builder.AddGroup(Strings.ArbWaveformRepetitionTierTwoHeader))
            {
                builder.AddItem(
                    IsWaveformRepeatCountFiniteAttribute.CreateEnumViewModelAttribute(
                        builder.AttributeUpdater,
                        builder.Parent,
                        Strings.ArbWaveformRepeatMode,
                        EnumControlType.MultiChoice));

                // The count row depends on the mode at build time, which is why
                // GetAttributesCausingLayoutChange reports the mode attribute.
                if (IsWaveformRepeatCountFiniteAttribute.CurrentValue)
                {
                    builder.AddItem(
                        WaveformRepeatCountAttribute.CreateViewModelAttribute(builder.AttributeUpdater, builder.Parent));
                }
            }
        }
    }
}
