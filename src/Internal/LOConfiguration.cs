/*
 * Holds the local-oscillator settings of a signal-generator channel. These are an LO source
 * specification, a shared LO source, the upconverter offset mode, center frequency and offset, the
 * step sizes, two export options, and one independent configuration per LO channel listed by the
 * capabilities. The constructor creates every attribute and builds the per-LO children, then marks
 * unsupported attributes not available; only after that does it gather the lists that Configure
 * and Query walk. Configure writes changed values to the driver, then aligns every LO source with
 * the first LO or with the shared source. Query reads everything back and derives the source
 * specification and the shared source from the children's LO sources.
 */
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.Constants;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <inheritdoc cref="ILOConfiguration" />
    internal sealed class LOConfiguration : ILOConfiguration, IRFSigGenConfiguration, IConfigurationExchange
    {
        /// <summary>
        /// Passed with the LocalOscillator title when BuildTierTwoSettings creates the tier-two
        /// list item.
        /// </summary>
        private const string TierTwoItemIdentifier = "Rfsg_LO";

        /// <summary>
        /// Display strings for the two source specification values, handed to the factory in
        /// CreateLOSourceSpecificationAttribute.
        /// </summary>
        private static readonly IDictionary<LOSourceSpecification, string> _loSourceSpecificationEnumValuePairs =
            new Dictionary<LOSourceSpecification, string>
            {
                { LOSourceSpecification.AllLOs, Strings.AllLOs },
                { LOSourceSpecification.IndependentPerLO, Strings.IndependentPerLO },
            };

        /// <summary>
        /// Used by both offset-mode attributes, the read-only one and the interactive one, so both
        /// offer the same three choices with the same text.
        /// </summary>
        private static readonly IDictionary<FrequencyOffsetMode, string> _upconverterFrequencyOffsetModeEnumValuePairs =
            new Dictionary<FrequencyOffsetMode, string>
            {
                { FrequencyOffsetMode.Automatic, Strings.FrequencyOffsetModeAutomatic },
                { FrequencyOffsetMode.Enabled, Strings.FrequencyOffsetModeEnabled },
                { FrequencyOffsetMode.UserDefined, Strings.FrequencyOffsetModeUserDefined },
            };

        /// <summary>
        /// Unspecified is the default chosen in CreateRFInLOExportEnabledAttributeConfiguration.
        /// Disabled and Enabled use the framework-wide strings rather than this assembly's
        /// resources.
        /// </summary>
        private static readonly IDictionary<RFInLOExportEnabled, string> _rfInLOExportEnabledEnumValuePairs =
            new Dictionary<RFInLOExportEnabled, string>
            {
                { RFInLOExportEnabled.Unspecified, Strings.Unspecified },
                { RFInLOExportEnabled.Disabled, NationalInstruments.InstrumentFramework.Resources.Strings.Disabled },
                { RFInLOExportEnabled.Enabled, NationalInstruments.InstrumentFramework.Resources.Strings.Enabled },
            };

        /// <summary>
        /// Only two values exist here, and Disabled is the default set in
        /// CreateLOOutExportConfigureFromRfsaAttributeConfiguration.
        /// </summary>
        private static readonly IDictionary<LOOutExportConfigureFromRfsa, string> _loOutExportConfigureFromRfsaEnumValuePairs =
            new Dictionary<LOOutExportConfigureFromRfsa, string>
            {
                { LOOutExportConfigureFromRfsa.Disabled, NationalInstruments.InstrumentFramework.Resources.Strings.Disabled },
                { LOOutExportConfigureFromRfsa.Enabled, NationalInstruments.InstrumentFramework.Resources.Strings.Enabled },
            };

        /// <summary>
        /// Shared with every child configuration created in the constructor. Also read when LO
        /// source values are fetched from the driver.
        /// </summary>
        private readonly ILOAttributesInfo _loAttributesInfo;
        /// <summary>
        /// Decides which attributes stay available, and whether LO sources can be read and
        /// synchronized at all.
        /// </summary>
        private readonly ILOCapabilities _loCapabilities;
        /// <summary>
        /// Plain LO-wide attributes walked by Configure and Query. Filled at the end of each
        /// constructor, so it refers to this instance's own attribute objects.
        /// </summary>
        private readonly IEnumerable<IAttribute> _allAttributes;
        /// <summary>
        /// Auto configurations walked by Configure and Query. Like the list above, it is built last
        /// in each constructor.
        /// </summary>
        private readonly IEnumerable<IAutoAttributeConfiguration> _allAutoAttributeConfigurations;
        /// <summary>
        /// Monitor-mode read-only view of the offset mode. It is shown beside the interactive
        /// attribute only when the interactive value is Automatic.
        /// </summary>
        private readonly IEnumAttribute<FrequencyOffsetMode> _upconverterFrequencyOffsetModeAttribute;
        /// <summary>
        /// Interactive offset-mode configuration built over the same attribute info as the field
        /// above. Its primary attribute is also cached in the mutable field below.
        /// </summary>
        private readonly IAutoAttributeConfiguration _upconverterFrequencyOffsetModeInteractiveAttributeConfiguration;
        private readonly IAutoAttributeConfiguration _upconverterCenterFrequencyAttributeConfiguration;
        private readonly IAutoAttributeConfiguration _upconverterFrequencyOffsetAttributeConfiguration;
        private readonly IAutoAttributeConfiguration _loFrequencyStepSizeAttributeConfiguration;
        private readonly IAutoAttributeConfiguration _loVcoFrequencyStepSizeAttributeConfiguration;
        /// <summary>
        /// Its row is shown only once the configuration has been seen as user-authored; see
        /// ShouldShowRFInLOExportEnabledAttributeConfiguration.
        /// </summary>
        private readonly IAutoAttributeConfiguration _rfInLOExportEnabledAttributeConfiguration;
        /// <summary>
        /// Its row is gated the same way, through
        /// ShouldShowLOOutExportConfigureFromRfsaAttributeConfiguration.
        /// </summary>
        private readonly IAutoAttributeConfiguration _loOutExportConfigureFromRfsaAttributeConfiguration;

        /// <summary>
        /// Not readonly because it is assigned inside
        /// CreateUpconverterFrequencyOffsetModeInteractiveAttributeConfiguration rather than
        /// directly in a constructor. The copy constructor sets it from the duplicated
        /// configuration instead.
        /// </summary>
        private IEnumAttribute<FrequencyOffsetMode> _upconverterFrequencyOffsetModeInteractiveAttribute;

        /// <summary>
        /// One-way latch: once set to true it never returns to false in this instance. The copy
        /// constructor does not carry it over, so a duplicate starts at false.
        /// </summary>
        private bool _rfInLOExportEnabledAttributeConfigurationHasEverBeenAuthored = false;
        /// <summary>
        /// Same one-way latch for the LO out export option, also not copied by the copy
        /// constructor.
        /// </summary>
        private bool _loOutExportConfigureFromRfsaAttributeConfigurationHasEverBeenAuthored = false;

        /// <summary>
        /// Builds every attribute from the attribute info and capabilities. Availability is then
        /// decided from capabilities and the child count.
        /// </summary>
        public LOConfiguration(ILOAttributesInfo attributesInfo, ILOCapabilities capabilities)
        {
            _loAttributesInfo = attributesInfo;
            _loCapabilities = capabilities;

            LOSourceSpecificationAttribute = CreateLOSourceSpecificationAttribute();
            SharedLOSourceAttribute = CreateSharedLOSourceAttribute();
            _upconverterFrequencyOffsetModeAttribute = CreateUpconverterFrequencyOffsetModeAttribute();
            // Besides returning the configuration, this call sets the interactive offset-mode
            // attribute field as a side effect.
            _upconverterFrequencyOffsetModeInteractiveAttributeConfiguration = CreateUpconverterFrequencyOffsetModeInteractiveAttributeConfiguration();
            _upconverterCenterFrequencyAttributeConfiguration = CreateUpconverterCenterFrequencyAttributeConfiguration();
            _upconverterFrequencyOffsetAttributeConfiguration = CreateUpconverterFrequencyOffsetAttributeConfiguration();
            _loFrequencyStepSizeAttributeConfiguration = CreateLOFrequencyStepSizeAttributeConfiguration();
            _loVcoFrequencyStepSizeAttributeConfiguration = CreateLOVcoFrequencyStepSizeAttributeConfiguration();
            _rfInLOExportEnabledAttributeConfiguration = CreateRFInLOExportEnabledAttributeConfiguration();
            _loOutExportConfigureFromRfsaAttributeConfiguration = CreateLOOutExportConfigureFromRfsaAttributeConfiguration();

            // The children must exist before MarkUnsupportedAttributesNotAvailable runs, because
            // source specification support is judged by their count.
            IndependentLOConfigurations = new List<IIndependentLOConfiguration>();

            // One child per channel string, in the order the capabilities list them. The first
            // child is the reference LO for source synchronization and for the Query-time updates.
            // Every later First() call needs at least one channel here.
            foreach (string channelString in capabilities.AvailableLOChannels)
            {
                IndependentLOConfigurations.Add(new IndependentLOConfiguration(attributesInfo, capabilities, channelString));
            }

            // With one LO or none, this marks the source specification and shared source not
            // available. That in turn hides and skips their synchronization.
            MarkUnsupportedAttributesNotAvailable();

            // Collected last so both lists hold the instances created above.
            _allAttributes = CollectLOAttributes();
            _allAutoAttributeConfigurations = CollectLOAttributeConfigurations();
        }

        /// <summary>
        /// Copy constructor. The attribute info and capabilities references are shared with the
        /// clone, while each attribute, configuration and child is duplicated.
        /// MarkUnsupportedAttributesNotAvailable is not run again here.
        /// </summary>
        public LOConfiguration(LOConfiguration clone)
        {
            _loAttributesInfo = clone._loAttributesInfo;
            _loCapabilities = clone._loCapabilities;

            LOSourceSpecificationAttribute = clone.LOSourceSpecificationAttribute.Duplicate();
            SharedLOSourceAttribute = clone.SharedLOSourceAttribute.Duplicate();
            _upconverterFrequencyOffsetModeAttribute = clone._upconverterFrequencyOffsetModeAttribute.DuplicateEnum();
            _upconverterFrequencyOffsetModeInteractiveAttributeConfiguration = clone._upconverterFrequencyOffsetModeInteractiveAttributeConfiguration.Duplicate();
            // The interactive attribute field is not set by a factory method here, so it is taken
            // from the duplicated configuration.
            _upconverterFrequencyOffsetModeInteractiveAttribute =
                (IEnumAttribute<FrequencyOffsetMode>)_upconverterFrequencyOffsetModeInteractiveAttributeConfiguration.PrimaryAttribute;
            _upconverterCenterFrequencyAttributeConfiguration = clone._upconverterCenterFrequencyAttributeConfiguration.Duplicate();
            _upconverterFrequencyOffsetAttributeConfiguration = clone._upconverterFrequencyOffsetAttributeConfiguration.Duplicate();
            _loFrequencyStepSizeAttributeConfiguration = clone._loFrequencyStepSizeAttributeConfiguration.Duplicate();
            _loVcoFrequencyStepSizeAttributeConfiguration = clone._loVcoFrequencyStepSizeAttributeConfiguration.Duplicate();
            _rfInLOExportEnabledAttributeConfiguration = clone._rfInLOExportEnabledAttributeConfiguration.Duplicate();
            _loOutExportConfigureFromRfsaAttributeConfiguration = clone._loOutExportConfigureFromRfsaAttributeConfiguration.Duplicate();
            // Children are duplicated in the clone's order, so the first LO stays first. Each
            // duplicate is cast back to the child interface.
            IndependentLOConfigurations = new List<IIndependentLOConfiguration>(
                clone.IndependentLOConfigurations.Select(configuration => (IIndependentLOConfiguration)configuration.Duplicate()));

            // Rebuilt from this instance's new fields, so Configure and Query act on the copies
            // and never on the clone's attributes.
            _allAttributes = CollectLOAttributes();
            _allAutoAttributeConfigurations = CollectLOAttributeConfigurations();
        }

        /// <inheritdoc />
        public bool IsInstrumentConfigurationComplete =>
            IndependentLOConfigurations.All(configuration => configuration.IsInstrumentConfigurationComplete);

        /// <inheritdoc cref="LOSourceSpecificationAttribute" />
        internal IEnumAttribute<LOSourceSpecification> LOSourceSpecificationAttribute { get; }

        /// <inheritdoc cref="SharedLOSourceAttribute" />
        internal IEnumAttribute<string> SharedLOSourceAttribute { get; }

        /// <inheritdoc cref="IndependentLOConfigurations" />
        internal IList<IIndependentLOConfiguration> IndependentLOConfigurations { get; }

        /// <inheritdoc cref="ShouldShowRFInLOExportEnabledAttributeConfiguration" />
        private bool ShouldShowRFInLOExportEnabledAttributeConfiguration
        {
            // Reading this property has a side effect: a user-authored configuration permanently
            // sets the latch. Once shown, the row stays shown even after the value stops being
            // user-authored.
            get
            {
                if (_rfInLOExportEnabledAttributeConfiguration.IsUserAuthored())
                {
                    _rfInLOExportEnabledAttributeConfigurationHasEverBeenAuthored = true;
                }

                return _rfInLOExportEnabledAttributeConfigurationHasEverBeenAuthored;
            }
        }

        /// <inheritdoc cref="ShouldShowLOOutExportConfigureFromRfsaAttributeConfiguration" />
        private bool ShouldShowLOOutExportConfigureFromRfsaAttributeConfiguration
        {
            // Same latching getter for the LO out export option.
            get
            {
                if (_loOutExportConfigureFromRfsaAttributeConfiguration.IsUserAuthored())
                {
                    _loOutExportConfigureFromRfsaAttributeConfigurationHasEverBeenAuthored = true;
                }

                return _loOutExportConfigureFromRfsaAttributeConfigurationHasEverBeenAuthored;
            }
        }

        /// <inheritdoc />
        public void AddTierOneSettingsPanelViewModelAttributes(ISettingsPanelViewModelAttributeBuilder builder, IChannelViewModel channelViewModel)
        {
        }

        /// <inheritdoc />
        public IInstrumentPanelsTierTwoListItem BuildTierTwoSettings(
            IAttributeUpdateStrategy updateStrategy,
            ChannelViewModel channelViewModel)
        {
            // The delegate captures the update strategy and this instance. It builds the attribute
            // list each time it is invoked, so the layout reflects the state at that moment, not
            // at this call.
            ViewModelAttributeListCreatorDelegate viewModelAttributeListCreatorDelegate =
                CreateTierTwoViewModelAttributeListCreatorDelegate(updateStrategy);
            return InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(
                Resources.Strings.LocalOscillator,
                TierTwoItemIdentifier,
                viewModelAttributeListCreatorDelegate);
        }

        /// <inheritdoc />
        public IEnumerable<IAttributeDisplayInformation> CollectAttributesForTestStandExport()
        {
            // Only the children contribute to the TestStand export. None of the LO-wide attributes
            // are added here.
            List<IAttributeDisplayInformation> attributeDisplayInformation =
                new List<IAttributeDisplayInformation>();

            foreach (IIndependentLOConfiguration configuration in IndependentLOConfigurations)
            {
                attributeDisplayInformation.AddRange(configuration.CollectAttributesForTestStandExport());
            }

            return attributeDisplayInformation;
        }

        /// <inheritdoc />
        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            // CollectLOAttributes returns a new list on every call, so appending to it leaves
            // _allAttributes unchanged.
            IList<IAttribute> synchronizedAttributes = CollectLOAttributes();

            // Each auto configuration adds its own synchronized attributes. The seven-element
            // array is only enumerated here, never added to.
            CollectLOAttributeConfigurations().ForEach(
                configuration => synchronizedAttributes.AddRange(configuration.CollectSynchronizedAttributes()));

            // Children's attributes come last, after the LO-wide ones.
            foreach (IIndependentLOConfiguration configuration in IndependentLOConfigurations)
            {
                synchronizedAttributes.AddRange(configuration.CollectSynchronizedAttributes());
            }

            return synchronizedAttributes;
        }

        /// <summary>
        /// Returns a deep copy through the copy constructor, so edits to the duplicate do not reach
        /// this instance's attributes.
        /// </summary>
        public IRFSigGenConfiguration Duplicate() => new LOConfiguration(this);

        public void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export)
        {
            // Only the source specification is exchanged. The export flag picks the direction,
            // writing into the container or reading from it. The other LO-wide values and the
            // children are not exchanged here.
            lexicon.ExchangeConfiguration(container, ConfigurationLexicon.LOSourceSpecification, LOSourceSpecificationAttribute, export);
        }

        /// <inheritdoc />
        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange()
        {
            // These values change which rows the tier-two panel shows. The interactive mode adds
            // the read-only mode row when it is Automatic. The specification switches between the
            // shared and per-LO source rows. The two export primaries gate the export rows.
            // SharedLOSourceAttribute is not listed.
            List<IAttribute> attributes = new List<IAttribute>
            {
                _upconverterFrequencyOffsetModeInteractiveAttribute,
                LOSourceSpecificationAttribute,
                _rfInLOExportEnabledAttributeConfiguration.PrimaryAttribute,
                _loOutExportConfigureFromRfsaAttributeConfiguration.PrimaryAttribute,
            };

            foreach (IIndependentLOConfiguration independentLOConfiguration in IndependentLOConfigurations)
            {
                attributes.AddRange(independentLOConfiguration.GetAttributesCausingLayoutChange());
            }

            return attributes;
        }

        /// <summary>
        /// Writes the changed LO attributes, the automatic ones and each independent LO's, then
        /// makes the LO sources follow a change of the source specification or of the shared
        /// source.
        /// </summary>
        public void Configure(IDriverOperations driverOperations, IChannelParameters channelParameters, IEnumerable<IAttribute> changedAttributes)
        {
            // Only plain attributes present in the changed set are written. Attributes that do not
            // implement IDriverAttribute are skipped.
            foreach (IDriverAttribute attribute in _allAttributes.OfType<IDriverAttribute>().Where(changedAttributes.Contains))
            {
                attribute.Configure(driverOperations, channelParameters);
            }

            // Auto configurations receive the whole changed set and decide for themselves what to
            // write.
            foreach (IAutoAttributeConfiguration configuration in _allAutoAttributeConfigurations)
            {
                configuration.Configure(driverOperations, channelParameters, changedAttributes);
            }

            // Children write their own changes before the source synchronization below, so the
            // driver already holds their desired values when it is read back.
            foreach (IIndependentLOConfiguration independentLOConfiguration in IndependentLOConfigurations)
            {
                independentLOConfiguration.Configure(driverOperations, channelParameters, changedAttributes);
            }

            // The specification step runs before the shared-source step. If both the specification
            // (now AllLOs) and the shared source changed in one call, every LO is first set to the
            // first LO's source, then overwritten with the shared value, so the shared value wins.
            ConfigureLOSourceSpecification(driverOperations, channelParameters, changedAttributes);
            ConfigureSharedLOSource(driverOperations, channelParameters, changedAttributes);
        }

        /// <inheritdoc />
        public void Query(
            IDriverOperations driverOperations,
            IChannelParameters channelParameters,
            BatchedAttributeSetter attributeSetter,
            bool queryDesired,
            bool logDebugControlConfiguration)
        {
            // Unlike Configure, every driver attribute is read, whether or not it changed.
            foreach (IDriverAttribute attribute in _allAttributes.OfType<IDriverAttribute>())
            {
                attribute.Query(driverOperations, channelParameters, queryDesired);
            }

            foreach (IAutoAttributeConfiguration configuration in _allAutoAttributeConfigurations)
            {
                configuration.Query(driverOperations, channelParameters, attributeSetter, queryDesired);
            }

            foreach (IIndependentLOConfiguration independentLOConfiguration in IndependentLOConfigurations)
            {
                // Children are queried before the derived updates below, because those updates
                // read the children's LO source values.
                independentLOConfiguration.Query(
                    driverOperations,
                    channelParameters,
                    attributeSetter,
                    queryDesired,
                    logDebugControlConfiguration);
            }

            // Runs after all reads so the specification and shared source reflect the freshly
            // queried LO sources.
            UpdateLOSourceSpecification();
            UpdateSharedLOSource();
        }

        /// <inheritdoc />
        public void ResetUIOnlyAttributes()
        {
            // Children reset first; afterwards the specification returns to AllLOs. The shared
            // source is left as it is.
            foreach (IIndependentLOConfiguration independentLOConfiguration in IndependentLOConfigurations)
            {
                independentLOConfiguration.ResetUIOnlyAttributes();
            }

            LOSourceSpecificationAttribute.CurrentValue = LOSourceSpecification.AllLOs;
        }

        private void ConfigureLOSourceSpecification(
            IDriverOperations driverOperations,
            IChannelParameters channelParameters,
            IEnumerable<IAttribute> changedAttributes)
        {
            // Nothing happens unless LO source is supported, the specification is among the
            // changed attributes, and it now reads AllLOs.
            if (!ShouldSynchronizeLOSources(changedAttributes))
            {
                return;
            }

            ConfigureAllLOSourcesFromFirstLOSource(driverOperations, channelParameters);
        }

        private void ConfigureAllLOSourcesFromFirstLOSource(
            IDriverOperations driverOperations,
            IChannelParameters channelParameters)
        {
            // The reference is the first LO's desired value from the driver, not its cached
            // CurrentValue. If LO source is unsupported, the try fails and no LO is touched.
            if (TryGetLOSourceDesiredValueFromDriver(
                driverOperations,
                channelParameters,
                IndependentLOConfigurations.First().ActiveChannelString,
                out string firstLOSource))
            {
                foreach (IIndependentLOConfiguration independentLOConfiguration in IndependentLOConfigurations)
                {
                    // The first LO is also visited; it matches itself and is never rewritten.
                    if (TryGetLOSourceDesiredValueFromDriver(
                    driverOperations,
                    channelParameters,
                    independentLOConfiguration.ActiveChannelString,
                    out string independentLOSource))
                    {
                        IEnumAttribute<string> loSourceAttribute = independentLOConfiguration.LOSourceAttribute;

                        // Only LOs that differ are updated and written. Example: desired sources
                        // A, B, A leave the first and third alone, and set and configure only the
                        // second to A.
                        if (!independentLOSource.Equals(firstLOSource))
                        {
                            loSourceAttribute.CurrentValue = firstLOSource;
                            loSourceAttribute.Configure(
                                driverOperations,
                                channelParameters,
                                independentLOConfiguration.ActiveChannelString);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the desired, not the measured, LO source for one channel string. It converts the
        /// driver string into the model value used by the LO source attributes.
        /// </summary>
        private bool TryGetLOSourceDesiredValueFromDriver(
            IDriverOperations driverOperations,
            IChannelParameters channelParameters,
            string contextSpecifier,
            out string loSource)
        {
            // On unsupported hardware it returns false with an empty string, and callers skip the
            // synchronization.
            if (!_loCapabilities.LOSourceSupported)
            {
                loSource = string.Empty;
                return false;
            }

            IEnumAttributeInfo<string, string> loSourceAttributeInfo =
                _loAttributesInfo.LOSourceAttributeInfo;

            driverOperations.GetDesiredStringAttribute(
                channelParameters,
                loSourceAttributeInfo.AttributeId,
                contextSpecifier,
                out string loSourceDesiredValue);

            // The converter turns the raw driver string into the value the attribute's value pairs
            // use. Comparisons with CurrentValue happen in that converted form.
            loSource =
                loSourceAttributeInfo.ModelToDriverValueConverter.ConvertValueFromDriver(loSourceDesiredValue);
            return true;
        }

        /// <summary>
        /// All three must hold. For example, switching the specification to IndependentPerLO
        /// changes it but returns false, so the LO sources keep their individual values.
        /// </summary>
        private bool ShouldSynchronizeLOSources(IEnumerable<IAttribute> changedAttributes)
        {
            return _loCapabilities.LOSourceSupported &&
                changedAttributes.Contains(LOSourceSpecificationAttribute) &&
                LOSourceSpecificationAttribute.CurrentValue.Equals(LOSourceSpecification.AllLOs);
        }

        /// <summary>
        /// This can only move the specification to IndependentPerLO, never back to AllLOs. Only
        /// ResetUIOnlyAttributes restores AllLOs.
        /// </summary>
        private void UpdateLOSourceSpecification()
        {
            // Not available when there is one LO or none, so single-LO setups skip the check.
            if (!LOSourceSpecificationAttribute.Available)
            {
                return;
            }

            // Every other LO is compared against the first one's cached value.
            string firstLOSource = IndependentLOConfigurations.First().LOSourceAttribute.CurrentValue;

            // Example: sources Onboard, Onboard leave the specification unchanged. Sources
            // Onboard, X switch it to IndependentPerLO at the first mismatch and stop.
            foreach (IIndependentLOConfiguration independentLOConfiguration in IndependentLOConfigurations.Skip(1))
            {
                if (!independentLOConfiguration.LOSourceAttribute.CurrentValue.Equals(firstLOSource))
                {
                    LOSourceSpecificationAttribute.CurrentValue = LOSourceSpecification.IndependentPerLO;
                    return;
                }
            }
        }

        /// <summary>
        /// Pushes the shared source onto the children. Unlike the specification step, it compares
        /// against each child's cached CurrentValue rather than the driver's desired value.
        /// </summary>
        private void ConfigureSharedLOSource(IDriverOperations driverOperations, IChannelParameters channelParameters, IEnumerable<IAttribute> changedAttributes)
        {
            if (!CanConfigureSharedLOSource(changedAttributes))
            {
                return;
            }

            string sharedLOSource = SharedLOSourceAttribute.CurrentValue;

            foreach (IIndependentLOConfiguration independentLOConfiguration in IndependentLOConfigurations)
            {
                IEnumAttribute<string> loSourceAttribute = independentLOConfiguration.LOSourceAttribute;

                // Children already holding the shared value are not written again.
                if (!loSourceAttribute.CurrentValue.Equals(sharedLOSource))
                {
                    loSourceAttribute.CurrentValue = sharedLOSource;
                    loSourceAttribute.Configure(
                        driverOperations,
                        channelParameters,
                        independentLOConfiguration.ActiveChannelString);
                }
            }
        }

        /// <summary>
        /// The shared source applies only in AllLOs mode, when it is available and actually changed
        /// in this call.
        /// </summary>
        private bool CanConfigureSharedLOSource(IEnumerable<IAttribute> changedAttributes)
        {
            return SharedLOSourceAttribute.Available
                && LOSourceSpecificationAttribute.CurrentValue == LOSourceSpecification.AllLOs
                && changedAttributes.Contains(SharedLOSourceAttribute);
        }

        /// <summary>
        /// Mirrors the first LO's source after a query, even when the LOs differ and the
        /// specification has just become IndependentPerLO.
        /// </summary>
        private void UpdateSharedLOSource()
        {
            if (!SharedLOSourceAttribute.Available)
            {
                return;
            }

            string firstLOSource = IndependentLOConfigurations.First().LOSourceAttribute.CurrentValue;
            SharedLOSourceAttribute.CurrentValue = firstLOSource;
        }

        private ViewModelAttributeListCreatorDelegate CreateTierTwoViewModelAttributeListCreatorDelegate(
            IAttributeUpdateStrategy updateStrategy)
        {
            return () =>
            {
                TierTwoViewModelAttributeBuilder builder = new TierTwoViewModelAttributeBuilder(updateStrategy);
                // Decided at each invocation from the child count. With one LO, the specification
                // and shared source are not available, so the single-LO layout omits them.
                bool singleLO = IndependentLOConfigurations.Count == 1;

                // Items added inside the using block belong to the LocalOscillator group until the
                // scope is disposed.
                using (builder.AddGroup(Strings.LocalOscillator))
                {
                    if (singleLO)
                    {
                        AddTierTwoViewModelAttributesForSingleLO(builder, updateStrategy);
                    }
                    else
                    {
                        AddTierTwoViewModelAttributesForMultipleLOs(builder, updateStrategy);
                    }
                }

                // The builder's attributes are returned after every group scope has closed.
                return builder.ViewModelAttributes;
            };
        }

        private void AddTierTwoViewModelAttributesForSingleLO(
            ITierTwoViewModelAttributeBuilder builder,
            IAttributeUpdateStrategy updateStrategy)
        {
            // The single child's LO source is shown directly, because no specification or shared
            // source exists with one LO.
            IIndependentLOConfiguration independentLOConfiguration = IndependentLOConfigurations.First();
            AddLOSourceViewModelAttribute(independentLOConfiguration, builder);

            AddUpconverterFrequencyOffsetViewModelAttributes(builder, updateStrategy);

            // Center frequency, step sizes, the child's own rows and the export rows all sit under
            // the Advanced heading.
            using (builder.AddGroup(Strings.AdvancedHeader))
            {
                AddUpconverterCenterFrequencyViewModelAttribute(builder, updateStrategy);
                AddFrequencyStepSizeViewModelAttributes(builder);
                independentLOConfiguration.AddTierTwoViewModelAttributesForSingleLO(builder);
                AddAdvancedExportViewModelAttributes(builder);
            }
        }

        private void AddTierTwoViewModelAttributesForMultipleLOs(
            ITierTwoViewModelAttributeBuilder builder,
            IAttributeUpdateStrategy updateStrategy)
        {
            // In AllLOs mode the shared source row replaces the per-LO rows, and in
            // IndependentPerLO mode each LO below shows its own source.
            AddLOSourceSpecificationViewModelAttribute(builder, updateStrategy);
            AddSharedLOSourceViewModelAttribute(builder, updateStrategy);
            AddUpconverterFrequencyOffsetViewModelAttributes(builder, updateStrategy);

            using (builder.AddGroup(Strings.AdvancedHeader))
            {
                AddUpconverterCenterFrequencyViewModelAttribute(builder, updateStrategy);
                AddFrequencyStepSizeViewModelAttributes(builder);
                AddAdvancedExportViewModelAttributes(builder);

                // Each LO gets a heading with its channel string, then its source (in
                // IndependentPerLO mode only) and its own rows.
                foreach (IIndependentLOConfiguration independentLOConfiguration in IndependentLOConfigurations)
                {
                    builder.AddHeading(independentLOConfiguration.ActiveChannelString);
                    AddLOSourceViewModelAttributeForMultipleLOs(independentLOConfiguration, builder);
                    independentLOConfiguration.AddTierTwoViewModelAttributesForMultipleLOs(builder);
                }
            }
        }

        /// <summary>
        /// Add LO Source attribute view-model to the builder.
        /// </summary>
        /// <param name="independentLOConfiguration">The LO configuration</param>
        /// <param name="builder">The builder</param>
        private void AddLOSourceViewModelAttribute(
            IIndependentLOConfiguration independentLOConfiguration,
            ITierTwoViewModelAttributeBuilder builder)
        {
            // The row is added only when the hardware supports LO source. The view model is
            // created with the builder's attribute updater.
            if (_loCapabilities.LOSourceSupported)
            {
                builder.AddItem(
                    independentLOConfiguration.LOSourceAttribute.CreateEnumViewModelAttribute(
                        builder.AttributeUpdater,
                        builder.Parent,
                        Strings.LOSource,
                        EnumControlType.ChosenControl));
            }
        }

        /// <summary>
        /// Add LO Source attribute view-model to the builder only in case of independent LO mode selected.
        /// </summary>
        /// <remarks>It is assumed to support LO source.</remarks>
        /// <param name="independentLOConfiguration">The LO configuration</param>
        /// <param name="builder">The builder</param>
        private void AddLOSourceViewModelAttributeForMultipleLOs(
            IIndependentLOConfiguration independentLOConfiguration,
            ITierTwoViewModelAttributeBuilder builder)
        {
            // The capability check in AddLOSourceViewModelAttribute still applies, so the row also
            // needs LO source support.
            if (LOSourceSpecificationAttribute.CurrentValue == LOSourceSpecification.IndependentPerLO)
            {
                AddLOSourceViewModelAttribute(independentLOConfiguration, builder);
            }
        }

        /// <summary>
        /// Add Local Oscillator export attributes view-model to the builder.
        /// </summary>
        /// <param name="builder">The builder</param>
        private void AddAdvancedExportViewModelAttributes(ITierTwoViewModelAttributeBuilder builder)
        {
            // Available is tested first, so the latching getter only runs, and can only set its
            // latch, when the option is available.
            if (_rfInLOExportEnabledAttributeConfiguration.Available && ShouldShowRFInLOExportEnabledAttributeConfiguration)
            {
                _rfInLOExportEnabledAttributeConfiguration.AddViewModelAttribute(builder);
            }

            // Same short-circuit order for the LO out export option.
            if (_loOutExportConfigureFromRfsaAttributeConfiguration.Available && ShouldShowLOOutExportConfigureFromRfsaAttributeConfiguration)
            {
                _loOutExportConfigureFromRfsaAttributeConfiguration.AddViewModelAttribute(builder);
            }
        }

        /// <summary>
        /// Add LO source specification attribute view-model to the builder.
        /// </summary>
        /// <param name="builder">The builder</param>
        /// <param name="updateStrategy">The update strategy</param>
        private void AddLOSourceSpecificationViewModelAttribute(
            ITierTwoViewModelAttributeBuilder builder,
            IAttributeUpdateStrategy updateStrategy)
        {
            // Not available with one LO or none. This view model takes the passed update strategy
            // rather than the builder's updater.
            if (LOSourceSpecificationAttribute.Available)
            {
                builder.AddItem(
                    LOSourceSpecificationAttribute.CreateEnumViewModelAttribute(
                        updateStrategy,
                        builder.Parent,
                        Strings.LOSourceSpecification,
                        EnumControlType.ChosenControl));
            }
        }

        /// <summary>
        /// Add Shared LO source attribute view-model to the builder only in case of shared LO mode selected.
        /// </summary>
        /// <param name="builder">The builder</param>
        /// <param name="updateStrategy">The update strategy</param>
        private void AddSharedLOSourceViewModelAttribute(
            ITierTwoViewModelAttributeBuilder builder,
            IAttributeUpdateStrategy updateStrategy)
        {
            // Shown only in AllLOs mode, under the same LO source label that the per-LO rows use.
            if (SharedLOSourceAttribute.Available && LOSourceSpecificationAttribute.CurrentValue.Equals(LOSourceSpecification.AllLOs))
            {
                builder.AddItem(
                    SharedLOSourceAttribute.CreateEnumViewModelAttribute(
                        updateStrategy,
                        builder.Parent,
                        Strings.LOSource,
                        EnumControlType.ChosenControl));
            }
        }

        /// <summary>
        /// Add Upconverter Frequency Offset attributes view-model to the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        /// <param name="updateStrategy">The update strategy</param>
        private void AddUpconverterFrequencyOffsetViewModelAttributes(
            ITierTwoViewModelAttributeBuilder builder,
            IAttributeUpdateStrategy updateStrategy)
        {
            // The interactive mode row comes first, followed by the read-only actual mode only
            // when the interactive choice is Automatic.
            if (_upconverterFrequencyOffsetModeInteractiveAttributeConfiguration.Available)
            {
                _upconverterFrequencyOffsetModeInteractiveAttributeConfiguration.AddViewModelAttribute(builder);

                if (_upconverterFrequencyOffsetModeInteractiveAttribute.CurrentValue == FrequencyOffsetMode.Automatic)
                {
                    // Shows the offset mode as a read-only value next to the Automatic choice.
                    builder.AddItem(
                        _upconverterFrequencyOffsetModeAttribute.CreateReadOnlyEnumViewModelAttribute(updateStrategy));
                }
            }

            // The offset row depends only on its own availability, not on the selected mode.
            if (_upconverterFrequencyOffsetAttributeConfiguration.Available)
            {
                _upconverterFrequencyOffsetAttributeConfiguration.AddViewModelAttribute(builder);
            }
        }

        /// <summary>
        /// Add Upconverter Center Frequency attribute view-model to the builder.
        /// </summary>
        /// <param name="builder">The builder</param>
        /// <param name="updateStrategy">The update strategy</param>
        private void AddUpconverterCenterFrequencyViewModelAttribute(
            ITierTwoViewModelAttributeBuilder builder,
            IAttributeUpdateStrategy updateStrategy)
        {
            // Added only when the capabilities report center frequency support.
            if (_upconverterCenterFrequencyAttributeConfiguration.Available)
            {
                _upconverterCenterFrequencyAttributeConfiguration.AddViewModelAttribute(builder);
            }
        }

        /// <summary>
        /// Add frequency step size attributes view-model to the builder.
        /// </summary>
        /// <param name="builder">The builder</param>
        private void AddFrequencyStepSizeViewModelAttributes(ITierTwoViewModelAttributeBuilder builder)
        {
            // Each step size row is added independently of the other, based on its own
            // availability.
            if (_loFrequencyStepSizeAttributeConfiguration.Available)
            {
                _loFrequencyStepSizeAttributeConfiguration.AddViewModelAttribute(builder);
            }

            if (_loVcoFrequencyStepSizeAttributeConfiguration.Available)
            {
                _loVcoFrequencyStepSizeAttributeConfiguration.AddViewModelAttribute(builder);
            }
        }

        /// <summary>
        /// Defaults to AllLOs. Unlike the offset-mode attributes, it is created without driver
        /// attribute info.
        /// </summary>
        private IEnumAttribute<LOSourceSpecification> CreateLOSourceSpecificationAttribute() =>
            AttributeFactory.CreateEnumAttribute<LOSourceSpecification>(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.OnPropertyChanged,
                new HelpSource(HelpIdentifier.LOSourceSpecification),
                _loSourceSpecificationEnumValuePairs,
                LOSourceSpecification.AllLOs);

        /// <summary>
        /// Default is the literal "Onboard", and its choices come from the shared LO source value
        /// table in Constants.
        /// </summary>
        private IEnumAttribute<string> CreateSharedLOSourceAttribute() =>
            AttributeFactory.CreateEnumAttribute<string>(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.OnPropertyChanged,
                new HelpSource(HelpIdentifier.LOSource),
                Constants.LOSourceEnumValuePairs,
                "Onboard");

        /// <summary>
        /// Same attribute info, choices and default as the interactive mode, but with monitor-mode
        /// read-only access.
        /// </summary>
        private IEnumAttribute<FrequencyOffsetMode> CreateUpconverterFrequencyOffsetModeAttribute() =>
            AttributeFactory.CreateIntegerEnumAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.OnPropertyChanged,
                new HelpSource(HelpIdentifier.UpconverterFrequencyOffsetMode),
                _upconverterFrequencyOffsetModeEnumValuePairs,
                _loAttributesInfo.UpconverterFrequencyOffsetModeAttributeInfo,
                FrequencyOffsetMode.Automatic,
                Strings.UpconverterFrequencyOffsetMode);

        /// <summary>
        /// Must run in the constructor before anything reads the interactive attribute field,
        /// because this is where that field is set.
        /// </summary>
        private IAutoAttributeConfiguration CreateUpconverterFrequencyOffsetModeInteractiveAttributeConfiguration()
        {
            IEnumAttributeInfo<FrequencyOffsetMode, int> attributeInfo =
                _loAttributesInfo.UpconverterFrequencyOffsetModeAttributeInfo;

            // Read-only in monitor mode or when inactive in controller mode; otherwise the user
            // can pick a mode.
            IEnumAttribute<FrequencyOffsetMode> attribute =
                AttributeFactory.CreateIntegerEnumAttribute(
                    AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
                    UpdateBehavior.OnPropertyChanged,
                    new HelpSource(HelpIdentifier.UpconverterFrequencyOffsetMode),
                    _upconverterFrequencyOffsetModeEnumValuePairs,
                    attributeInfo,
                    FrequencyOffsetMode.Automatic,
                    Strings.UpconverterFrequencyOffsetMode);

            _upconverterFrequencyOffsetModeInteractiveAttribute = attribute;

            return new AutoAttributeConfiguration(attributeInfo, attribute);
        }

        private IAutoAttributeConfiguration CreateUpconverterCenterFrequencyAttributeConfiguration()
        {
            // Formats in hertz with the supported metric prefixes. The range spans all doubles and
            // the default is 0.0, so limits come from elsewhere.
            DoubleValueFormatter valueFormatter = NumericValueFormatterFactory.CreateOnesPlaceDoubleValueFormatter(
                UnitsFactory.CreateMetricUnits(Units.Hertz, UnitPrefixes.SupportedPrefixesForHertzAttributes));

            IAttributeInfo attributeInfo = _loAttributesInfo.UpconverterCenterFrequencyAttributeInfo;

            IDoubleAttribute attribute = AttributeFactory.CreateDoubleAttribute(
                AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
                UpdateBehavior.OnPropertyChanged,
                new HelpSource(HelpIdentifier.UpconverterCenterFrequency),
                double.MinValue,
                double.MaxValue,
                0.0,
                attributeInfo.AttributeId,
                Strings.UpconverterCenterFrequency,
                valueFormatter);

            return new AutoAttributeConfiguration(attributeInfo, attribute);
        }

        private IAutoAttributeConfiguration CreateUpconverterFrequencyOffsetAttributeConfiguration()
        {
            // Same hertz formatting, full double range and 0.0 default as the center frequency.
            DoubleValueFormatter valueFormatter = NumericValueFormatterFactory.CreateOnesPlaceDoubleValueFormatter(
                UnitsFactory.CreateMetricUnits(Units.Hertz, UnitPrefixes.SupportedPrefixesForHertzAttributes));

            IAttributeInfo attributeInfo = _loAttributesInfo.UpconverterFrequencyOffsetAttributeInfo;

            IDoubleAttribute attribute = AttributeFactory.CreateDoubleAttribute(
                AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
                UpdateBehavior.OnPropertyChanged,
                new HelpSource(HelpIdentifier.UpconverterFrequencyOffset),
                double.MinValue,
                double.MaxValue,
                0.0,
                attributeInfo.AttributeId,
                Strings.UpconverterFrequencyOffset,
                valueFormatter);

            return new AutoAttributeConfiguration(attributeInfo, attribute);
        }

        private IAutoAttributeConfiguration CreateLOFrequencyStepSizeAttributeConfiguration()
        {
            // Same hertz formatting and full-range settings, applied to the LO frequency step
            // size.
            DoubleValueFormatter valueFormatter = NumericValueFormatterFactory.CreateOnesPlaceDoubleValueFormatter(
                UnitsFactory.CreateMetricUnits(Units.Hertz, UnitPrefixes.SupportedPrefixesForHertzAttributes));

            IAttributeInfo attributeInfo = _loAttributesInfo.LOFrequencyStepSizeAttributeInfo;

            IDoubleAttribute attribute = AttributeFactory.CreateDoubleAttribute(
                AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
                UpdateBehavior.OnPropertyChanged,
                new HelpSource(HelpIdentifier.LOFrequencyStepSize),
                double.MinValue,
                double.MaxValue,
                0.0,
                attributeInfo.AttributeId,
                Strings.LOFrequencyStepSize,
                valueFormatter);

            return new AutoAttributeConfiguration(attributeInfo, attribute);
        }

        private IAutoAttributeConfiguration CreateLOVcoFrequencyStepSizeAttributeConfiguration()
        {
            // Same hertz formatting and full-range settings, applied to the VCO frequency step
            // size.
            DoubleValueFormatter valueFormatter = NumericValueFormatterFactory.CreateOnesPlaceDoubleValueFormatter(
                UnitsFactory.CreateMetricUnits(Units.Hertz, UnitPrefixes.SupportedPrefixesForHertzAttributes));

            IAttributeInfo attributeInfo = _loAttributesInfo.LOVcoFrequencyStepSizeAttributeInfo;

            IDoubleAttribute attribute = AttributeFactory.CreateDoubleAttribute(
               AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
               UpdateBehavior.OnPropertyChanged,
               new HelpSource(HelpIdentifier.LOVcoFrequencyStepSize),
               double.MinValue,
               double.MaxValue,
               0.0,
               attributeInfo.AttributeId,
               Strings.LOVcoFrequencyStepSize,
               valueFormatter);

            return new AutoAttributeConfiguration(attributeInfo, attribute);
        }

        private IAutoAttributeConfiguration CreateRFInLOExportEnabledAttributeConfiguration()
        {
            IEnumAttributeInfo<RFInLOExportEnabled, int> attributeInfo =
                _loAttributesInfo.RFInLOExportEnabledAttributeInfo;

            // Starts at Unspecified, a value that has no counterpart in the LO out export option.
            IEnumAttribute<RFInLOExportEnabled> attribute = AttributeFactory.CreateIntegerEnumAttribute(
                AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
                UpdateBehavior.OnPropertyChanged,
                new HelpSource(HelpIdentifier.RFInLOExportEnabled),
                _rfInLOExportEnabledEnumValuePairs,
                attributeInfo,
                RFInLOExportEnabled.Unspecified,
                Strings.RFInLOExportEnabled);

            return new AutoAttributeConfiguration(attributeInfo, attribute);
        }

        private IAutoAttributeConfiguration CreateLOOutExportConfigureFromRfsaAttributeConfiguration()
        {
            IEnumAttributeInfo<LOOutExportConfigureFromRfsa, int> attributeInfo =
                _loAttributesInfo.LOOutExportConfigureFromRfsaAttributeInfo;

            // Starts at Disabled, one of only two choices.
            IEnumAttribute<LOOutExportConfigureFromRfsa> attribute = AttributeFactory.CreateIntegerEnumAttribute(
                AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
                UpdateBehavior.OnPropertyChanged,
                new HelpSource(HelpIdentifier.LOOutExportConfigureFromRfsa),
                _loOutExportConfigureFromRfsaEnumValuePairs,
                attributeInfo,
                LOOutExportConfigureFromRfsa.Disabled,
                Strings.LOOutExportConfigureFromRfsa);

            return new AutoAttributeConfiguration(attributeInfo, attribute);
        }

        /// <summary>
        /// Builds a new list on every call, which lets CollectSynchronizedAttributes append to the
        /// result safely.
        /// </summary>
        private IList<IAttribute> CollectLOAttributes() =>
            new List<IAttribute>
            {
                _upconverterFrequencyOffsetModeAttribute,
                LOSourceSpecificationAttribute,
                SharedLOSourceAttribute,
            };

        /// <summary>
        /// Returns a fixed-size array typed as a list; callers only enumerate it. It holds seven
        /// configurations, among them the interactive offset mode.
        /// </summary>
        private IList<IAutoAttributeConfiguration> CollectLOAttributeConfigurations() =>
            new[]
            {
                _upconverterCenterFrequencyAttributeConfiguration,
                _upconverterFrequencyOffsetAttributeConfiguration,
                _loFrequencyStepSizeAttributeConfiguration,
                _loVcoFrequencyStepSizeAttributeConfiguration,
                _upconverterFrequencyOffsetModeInteractiveAttributeConfiguration,
                _rfInLOExportEnabledAttributeConfiguration,
                _loOutExportConfigureFromRfsaAttributeConfiguration,
            };

        private void MarkUnsupportedAttributesNotAvailable()
        {
            // The specification and the shared source are tied to the LO count, not to a
            // capability flag.
            if (!IsLOSourceSpecificationAttributeSupported())
            {
                LOSourceSpecificationAttribute.MarkNotAvailable();
                SharedLOSourceAttribute.MarkNotAvailable();
            }

            if (!_loCapabilities.UpconverterFrequencyOffsetModeSupported)
            {
                // Both offset-mode attributes share one capability flag and are hidden together.
                _upconverterFrequencyOffsetModeAttribute.MarkNotAvailable();
                _upconverterFrequencyOffsetModeInteractiveAttributeConfiguration.MarkNotAvailable();
            }

            if (!_loCapabilities.UpconverterCenterFrequencySupported)
            {
                _upconverterCenterFrequencyAttributeConfiguration.MarkNotAvailable();
            }

            if (!_loCapabilities.UpconverterFrequencyOffsetSupported)
            {
                _upconverterFrequencyOffsetAttributeConfiguration.MarkNotAvailable();
            }

            if (!_loCapabilities.LOFrequencyStepSizeSupported)
            {
                _loFrequencyStepSizeAttributeConfiguration.MarkNotAvailable();
            }

            if (!_loCapabilities.LOVcoFrequencyStepSizeSupported)
            {
                _loVcoFrequencyStepSizeAttributeConfiguration.MarkNotAvailable();
            }

            if (!_loCapabilities.RFInLOExportEnabledSupported)
            {
                _rfInLOExportEnabledAttributeConfiguration.MarkNotAvailable();
            }

            if (!_loCapabilities.LOOutExportConfigureFromRfsaSupported)
            {
                _loOutExportConfigureFromRfsaAttributeConfiguration.MarkNotAvailable();
            }
        }

        /// <summary>
        /// True only with two or more LOs. Example: one available channel gives a count of 1, so
        /// both source attributes are marked not available.
        /// </summary>
        private bool IsLOSourceSpecificationAttributeSupported() => IndependentLOConfigurations.Count > 1;
    }
}
