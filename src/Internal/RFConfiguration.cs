/*
 * Builds and holds the RF settings of a signal generator channel as attribute objects and moves
 * them between the driver and the instrument panel views. The constructor creates every attribute
 * from the driver attribute ids in IRFAttributesInfo, marks the ones the device's IRFCapabilities
 * lack as not available, and then caches two lists, plain attributes and automatic attribute
 * configurations. Configure and Query walk those cached lists to write changed values to the
 * driver and read values back, then handle the port, de-embedding and path state. The tier-one and
 * tier-two builders read the same attributes to lay out view rows, so capability and
 * feature-toggle checks appear in both places and must stay in step. Duplicate makes an
 * independent copy of the attributes that shares the capabilities and pin map service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using NationalInstruments.FeatureToggles;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RF.Deembedding;
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;
using InstrumentFrameworkStrings = NationalInstruments.InstrumentFramework.Resources.Strings;
namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// Pulse modulation and selected-path attributes exist only when their feature toggles are on;
    /// every other member that touches them checks the same toggle first, because otherwise those
    /// properties are null.
    /// </summary>
    internal sealed class RFConfiguration : IRFConfiguration
    {
        #region Constants
        /// <summary>
        /// Shared by the tier-one section and the tier-two list item so both refer to the same
        /// tier-two window entry.
        /// </summary>
        private const string TierTwoItemIdentifier = "Rfsg_RF";
        /// <summary>
        /// Used both when the frequency settling attribute is first created and when its units
        /// switch back to ppm, so ppm values show the same number of digits in both cases.
        /// </summary>
        private const int SignificantPpmDigits = 3;
        /// <summary>
        /// Default value and only entry of the selected-path enum until the driver reports its
        /// available paths.
        /// </summary>
        private const string DummyDefaultPath = "NoPathSelected";
        #endregion

        #region private static readonly fields
        /// <summary>
        /// Layout for the tier-one row that holds the port selector and the de-embedding button
        /// side by side; the two cell styles below style the left cell and the right cell of that
        /// row.
        /// </summary>
        private static readonly Style _selectedPortAttributeWithDeembeddingButtonItemsControlStyle = (Style)RFResources.Instance[@"SelectedPortAttributeWithDeembeddingButtonItemsControlStyle"];
        private static readonly Style _leftmostCellStyle = (Style)InstrumentPanelsResources.Instance[@"LeftmostCellStyle"];
        private static readonly Style _rightmostCellStyle = (Style)InstrumentPanelsResources.Instance[@"RightmostCellStyle"];
        private static readonly SettingsPanelRowLayoutInformation _selectedPortAndDeembeddingButtonRowLayoutInformation =
            new SettingsPanelRowLayoutInformation(_selectedPortAttributeWithDeembeddingButtonItemsControlStyle, new List<Style>()
            {
                _leftmostCellStyle,
                _rightmostCellStyle
            });

        /// <summary>
        /// Keys are the values written to and read from the driver; values are the labels shown.
        /// Only the onboard clock gets a localized label, the other terminals show their raw names.
        /// </summary>
        private static readonly IDictionary<string, string> _referenceClockSourceEnumValuePairs =
            new Dictionary<string, string>()
            {
                {"Onboard clock", Strings.OnboardClock},
                {"REF IN", "REF IN"},
                {"PXI_CLK", "PXI_CLK"},
                {"CLK IN", "CLK IN"},
                {"REF IN2", "REF IN2"},
                {"PXI_ClkMaster", "PXI_ClkMaster"}
            };

        /// <summary>
        /// The driver value for no export is shown with the shared localized label; the terminals
        /// keep their raw names.
        /// </summary>
        private static readonly IDictionary<string, string> _referenceClockExportOutputTerminalEnumValuePairs =
            new Dictionary<string, string>()
            {
                {"Do not export", InstrumentFrameworkStrings.DoNotExport},
                {"CLK OUT", "CLK OUT"},
                {"REF OUT", "REF OUT"},
                {"REF OUT2", "REF OUT2"}
            };

        /// <summary>
        /// The reference clock rate row is shown in tier two only while the clock source is one of
        /// these three; any other source, such as the onboard clock, hides it.
        /// </summary>
        private static readonly HashSet<string> _validRefClockSourcesForRefClockRate =
            new HashSet<string>()
            {
                "CLK IN",
                "REF IN",
                "REF IN2"
            };

        /// <summary>
        /// Driver enum value to display label for the out-of-specification setting.
        /// </summary>
        private static readonly IDictionary<AllowOutOfSpecificationUserSettings, string>
            _allowOutOfSpecificationUserSettingsEnumValuePairs =
                new Dictionary<AllowOutOfSpecificationUserSettings, string>()
                {
                    {AllowOutOfSpecificationUserSettings.Disable, Strings.AllowOutOfSpecificationUserSettingsDisable},
                    {AllowOutOfSpecificationUserSettings.Enable, Strings.AllowOutOfSpecificationUserSettingsEnable}
                };

        /// <summary>
        /// Full set of power level types; CreatePowerLevelTypeAttribute narrows it to the ones the
        /// device supports.
        /// </summary>
        private static readonly IDictionary<PowerLevelType, string>
            _powerLevelTypeEnumValuePairs =
                new Dictionary<PowerLevelType, string>()
                {
                    {PowerLevelType.AveragePower, Strings.PowerLevelTypeAverage},
                    {PowerLevelType.PeakPower, Strings.PowerLevelTypePeak}
                };

        /// <summary>
        /// Unit choices for frequency settling; the chosen unit decides how
        /// UpdateFrequencySettlingAttributeUnits formats the settling value.
        /// </summary>
        private static readonly IDictionary<FrequencySettlingUnits, string> _frequencySettlingUnitsEnumValuePairs =
            new Dictionary<FrequencySettlingUnits, string>()
            {
                {FrequencySettlingUnits.Ppm, Strings.FrequencySettlingUnitPpm},
                {FrequencySettlingUnits.SecondsAfterIO, Strings.FrequencySettlingUnitSecondsAfterIO},
                {FrequencySettlingUnits.SecondsAfterLock, Strings.FrequencySettlingUnitSecondsAfterLock}
            };

        private static readonly IDictionary<AutomaticThermalCorrection, string>
            _automaticThermalCorrectionEnumValuePairs =
                new Dictionary<AutomaticThermalCorrection, string>()
                {
                    {AutomaticThermalCorrection.Disabled, Strings.AutomaticThermalCorrectionDisabled},
                    {AutomaticThermalCorrection.Enabled, Strings.AutomaticThermalCorrectionEnabled}
                };

        private static readonly IDictionary<PulseModulationActiveLevel, string> _pulseModulationActiveLevelTypeEnumValuePairs =
            new Dictionary<PulseModulationActiveLevel, string>()
            {
                {PulseModulationActiveLevel.ActiveHigh, Strings.PulseModulationActiveLevelActiveHigh},
                {PulseModulationActiveLevel.ActiveLow, Strings.PulseModulationActiveLevelActiveLow}
            };

        /// <summary>
        /// Three pulse modulation modes; the attribute defaults to plain analog.
        /// </summary>
        private static readonly IDictionary<PulseModulationMode, string> _pulseModulationModeEnumValuePairs =
            new Dictionary<PulseModulationMode, string>()
            {
                {PulseModulationMode.AnalogHighIsolation, Strings.PulseModulationModeAnalogHighIsolation},
                {PulseModulationMode.Analog, Strings.PulseModulationModeAnalog},
                {PulseModulationMode.Digital, Strings.PulseModulationModeDigital}
            };

        /// <summary>
        /// Uses the same display labels as the pulse modulation active level, so both controls read
        /// alike.
        /// </summary>
        private static readonly IDictionary<ExportedPulseModulationEventActiveLevel, string> _exportedPulseModulationEventActiveLevelTypeEnumValuePairs =
            new Dictionary<ExportedPulseModulationEventActiveLevel, string>()
            {
                {ExportedPulseModulationEventActiveLevel.ActiveHigh, Strings.PulseModulationActiveLevelActiveHigh},
                {ExportedPulseModulationEventActiveLevel.ActiveLow, Strings.PulseModulationActiveLevelActiveLow}
            };

        /// <summary>
        /// Driver terminal names for the pulse modulation source mapped to localized labels.
        /// </summary>
        private static readonly IDictionary<string, string> _pulseModulationSourceEnumValuePairs =
            new Dictionary<string, string>()
            {
                {"PulseIn", Strings.PulseModulationSourcePulseIn},
                {"marker0", Strings.PulseModulationSourceMarker0},
                {"marker1", Strings.PulseModulationSourceMarker1},
                {"marker2", Strings.PulseModulationSourceMarker2},
                {"marker3", Strings.PulseModulationSourceMarker3}
            };
        /// <summary>
        /// Export of the pulse modulation event is either off or routed to the pulse output
        /// terminal.
        /// </summary>
        private static readonly IDictionary<string, string> _exportedPulseModulationEventOutputTerminalEnumValuePairs =
            new Dictionary<string, string>()
            {
                {"Do not export", InstrumentFrameworkStrings.DoNotExport},
                {"PulseOut", Strings.ExportedPulseModulationOutputTerminalPulseOut}
            };

        /// <summary>
        /// Starting choice list for the selected path; UpdateSelectedPathAttribute replaces it with
        /// the paths the driver reports.
        /// </summary>
        private static readonly IDictionary<string, string> _selectedPathDummyEnumValuePairs =
            new Dictionary<string, string>()
            {
                {DummyDefaultPath, DummyDefaultPath}
            };
        #endregion

        #region Private fields
        /// <summary>
        /// Supplies the driver attribute id and enum info for each attribute; read by every Create
        /// method, so it must be set before they run.
        /// </summary>
        private readonly IRFAttributesInfo _rfAttributesInfo;
        /// <summary>
        /// Decides which attributes are marked not available and which rows the view builders add.
        /// </summary>
        private readonly IRFCapabilities _rfCapabilities;
        /// <summary>
        /// Cached at the end of construction; Configure and Query iterate it, so an attribute left
        /// out of CollectConfigurationAttributes is never written or read.
        /// </summary>
        private readonly IEnumerable<IAttribute> _allAttributes;
        /// <summary>
        /// Cached list of automatic attribute configurations, also iterated by Configure and Query.
        /// </summary>
        private readonly IEnumerable<IAutoAttributeConfiguration> _allAutoAttributeConfigurations;
        /// <summary>
        /// Kept as fields rather than interface properties because they appear only in the tier-two
        /// RF group and the driver lists, never in tier one.
        /// </summary>
        private readonly IDoubleAttribute _outPortIQCommonModeOffset;
        private readonly IDoubleAttribute _outPortIQLoadImpedance;
        /// <summary>
        /// Its IsActive flag decides whether the tier-one port row also carries the de-embedding
        /// button.
        /// </summary>
        private readonly IPinMapService _pinMapService;
        #endregion


        #region Construction
        public RFConfiguration(IRFAttributesInfo rfAttributesInfo, IRFCapabilities rfCapabilities, IDeembeddingCapabilities deembeddingCapabilities, IPinMapService pinMapService)
        {
            // These two fields are set first because the Create methods called below read them,
            // and CreatePowerLevelTypeAttribute reads the capabilities.
            _rfAttributesInfo = rfAttributesInfo;
            _rfCapabilities = rfCapabilities;
            Frequency = CreateFrequencyAttribute();
            PowerLevel = CreatePowerLevelAttribute();
            OutputEnabled = CreateOutputEnabledAttribute();
            ReferenceClockSource = CreateReferenceClockSourceAttribute();
            ReferenceClockRate = CreateReferenceClockRateAttribute();
            ReferenceClockExportOutputTerminal = CreateReferenceClockExportOutputTerminalAttribute();
            ExternalGain = CreateExternalGainAttribute();
            OutPortIQLevel = CreateIQOutPortLevelAttribute();
            _outPortIQCommonModeOffset = CreateIQOutPortCommonModeOffsetAttribute();
            _outPortIQLoadImpedance = CreateIQOutPortLoadImpedanceAttribute();
            // Must be assigned before PortConfiguration is built, since that object is given the
            // same service.
            _pinMapService = pinMapService;
            PortConfiguration = new PortConfiguration(_pinMapService);
            DeembeddingConfiguration = new DeembeddingConfiguration(deembeddingCapabilities);

            AllowOutOfSpecificationUserSettingsAttribute = CreateAllowOutOfSpecificationUserSettingsAttribute();
            PowerLevelTypeAttribute = CreatePowerLevelTypeAttribute();
            PeakEnvelopePowerAttribute = CreatePeakEnvelopePowerAttribute();

            AmplitudeSettlingAttributeConfiguration = CreateAmplitudeSettlingAttributeConfiguration();
            PhaseOffsetAttributeConfiguration = CreatePhaseOffsetAttributeConfiguration();
            FrequencySettlingAttributeConfiguration = CreateFrequencySettlingAttributeConfiguration();
            FrequencySettlingUnitsAttributeConfiguration = CreateFrequencySettlingUnitsAttributeConfiguration();

            CorrectionTemperatureAttribute = CreateCorrectionTemperatureAttribute();
            AutomaticThermalCorrectionAttribute = CreateAutomaticThermalCorrectionAttribute();
            ThermalCorrectionHeadroomRangeAttributeConfiguration = CreateThermalCorrectionHeadroomRangeAttributeConfiguration();
            ThermalCorrectionTemperatureResolutionAttributeConfiguration = CreateThermalCorrectionTemperatureResolutionAttributeConfiguration();


            // When the toggle is off, these six properties stay null;
            // CollectConfigurationAttributes, MarkUnsupportedAttributesNotAvailable and the
            // builders check the same toggle before touching them.
            if (IFRFSigGenFeatureToggles.IsPulseModulationEnabled)
            {
                PulseModulationEnabledAttribute = CreatePulseModulationEnabledAttribute();
                PulseModulationModeAttribute = CreatePulseModulationModeAttribute();
                PulseModulationActiveLevelAttribute = CreatePulseModulationActiveLevelAttribute();
                PulseModulationSourceAttribute = CreatePulseModulationSourceAttribute();
                ExportedPulseModulationEventOutputTerminalAttribute =
                    CreateExportedPulseModulationEventOutputTerminal();
                ExportedPulseModulationEventActiveLevelAttribute =
                    CreateExportedPulseModulationEventActiveLevel();
            }

            // Same rule as above for the selected path attribute; without the toggle it stays
            // null.
            if (IFRFSigGenFeatureToggles.AreRfsgSM2FeaturesEnabled)
            {
                SelectedPathAttribute = CreateSelectedPathAttribute();
            }

            
            // Runs only after every attribute exists, since it may mark any of them, including the
            // toggled ones.
            MarkUnsupportedAttributesNotAvailable();

            // Collected last so the lists contain every attribute created above, including the
            // toggled ones.
            _allAttributes = CollectConfigurationAttributes();
            _allAutoAttributeConfigurations = CollectAutoAttributeConfigurations();
        }

        /// <summary>
        /// Copy constructor used by Duplicate. Each attribute is duplicated, so edits to the copy
        /// do not affect the source. The capabilities and the pin map service are shared.
        /// </summary>
        private RFConfiguration(RFConfiguration clone, IRFAttributesInfo rfAttributesInfo)
        {
            // Takes the passed attribute info rather than the clone's; Duplicate passes its own,
            // so the two end up the same.
            _rfAttributesInfo = rfAttributesInfo;
            _rfCapabilities = clone._rfCapabilities;
            _pinMapService = clone._pinMapService;
            Frequency = clone.Frequency.Duplicate();
            PowerLevel = clone.PowerLevel.Duplicate();
            OutputEnabled = clone.OutputEnabled.Duplicate();
            ReferenceClockSource = clone.ReferenceClockSource.DuplicateEnum();
            ReferenceClockRate = clone.ReferenceClockRate.Duplicate();
            ReferenceClockExportOutputTerminal = clone.ReferenceClockExportOutputTerminal.DuplicateEnum();
            ExternalGain = clone.ExternalGain.Duplicate();
            OutPortIQLevel = clone.OutPortIQLevel.Duplicate();
            _outPortIQCommonModeOffset = clone._outPortIQCommonModeOffset.Duplicate();
            _outPortIQLoadImpedance = clone._outPortIQLoadImpedance.Duplicate();
            PortConfiguration = clone.PortConfiguration.Duplicate();
            DeembeddingConfiguration = clone.DeembeddingConfiguration.Duplicate();
            AllowOutOfSpecificationUserSettingsAttribute = clone.AllowOutOfSpecificationUserSettingsAttribute.DuplicateEnum();
            PowerLevelTypeAttribute = clone.PowerLevelTypeAttribute.DuplicateEnum();
            PeakEnvelopePowerAttribute = clone.PeakEnvelopePowerAttribute.Duplicate();

            AmplitudeSettlingAttributeConfiguration = clone.AmplitudeSettlingAttributeConfiguration.Duplicate();
            PhaseOffsetAttributeConfiguration = clone.PhaseOffsetAttributeConfiguration.Duplicate();
            FrequencySettlingAttributeConfiguration = clone.FrequencySettlingAttributeConfiguration.Duplicate();
            FrequencySettlingUnitsAttributeConfiguration = clone.FrequencySettlingUnitsAttributeConfiguration.Duplicate();

            CorrectionTemperatureAttribute = clone.CorrectionTemperatureAttribute.Duplicate();
            AutomaticThermalCorrectionAttribute = clone.AutomaticThermalCorrectionAttribute.DuplicateEnum();
            ThermalCorrectionHeadroomRangeAttributeConfiguration = clone.ThermalCorrectionHeadroomRangeAttributeConfiguration.Duplicate();
            ThermalCorrectionTemperatureResolutionAttributeConfiguration = clone.ThermalCorrectionTemperatureResolutionAttributeConfiguration.Duplicate();

            // Reads the same toggles as the main constructor, so the copy has the same optional
            // attributes as a freshly built configuration.
            if (IFRFSigGenFeatureToggles.IsPulseModulationEnabled)
            {
                PulseModulationEnabledAttribute = clone.PulseModulationEnabledAttribute.Duplicate();
                PulseModulationModeAttribute = clone.PulseModulationModeAttribute.DuplicateEnum();
                PulseModulationActiveLevelAttribute = clone.PulseModulationActiveLevelAttribute.DuplicateEnum();
                PulseModulationSourceAttribute = clone.PulseModulationSourceAttribute.DuplicateEnum();
                ExportedPulseModulationEventOutputTerminalAttribute =
                    clone.ExportedPulseModulationEventOutputTerminalAttribute.DuplicateEnum();
                ExportedPulseModulationEventActiveLevelAttribute =
                    clone.ExportedPulseModulationEventActiveLevelAttribute.DuplicateEnum();
            }

            if (IFRFSigGenFeatureToggles.AreRfsgSM2FeaturesEnabled)
            {
                SelectedPathAttribute = clone.SelectedPathAttribute.DuplicateEnum();
            }

            // Rebuilt from the copy's own attributes so Configure and Query on the copy never
            // touch the source's objects.
            _allAttributes = CollectConfigurationAttributes();
            _allAutoAttributeConfigurations = CollectAutoAttributeConfigurations();
        }

        #endregion

        #region Public Implementation of IRFSigGenConfiguration and IRFConfiguration
        public IDoubleAttribute Frequency { get; }
        public IDoubleAttribute PowerLevel { get; }
        public IDoubleAttribute OutPortIQLevel { get; }
        public IBooleanAttribute OutputEnabled { get; }
        /// <summary>
        /// Nothing in this configuration has to be filled in before use, so it always reports
        /// complete.
        /// </summary>
        public bool IsInstrumentConfigurationComplete => true;
        public IDeembeddingConfiguration DeembeddingConfiguration { get; }

        public IRFSigGenConfiguration Duplicate()
        {
            // Hands its own attribute info to the private copy constructor, which duplicates every
            // attribute.
            return new RFConfiguration(this, _rfAttributesInfo);
        }
        
        /// <summary>
        /// A change to any attribute in this list makes the view rebuild its layout. The reference
        /// clock source is listed because the tier-two group shows the rate row only for some
        /// sources.
        /// </summary>
        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange()
        {
            var layoutAttributes = new List<IAttribute>() {ReferenceClockSource};
            layoutAttributes.AddRange(PortConfiguration.GetAttributesCausingLayoutChange());
            layoutAttributes.AddRange(DeembeddingConfiguration.GetAttributesCausingLayoutChange());
            if (IFRFSigGenFeatureToggles.IsPulseModulationEnabled)
            {
                // Only added under the toggle because the attribute is null otherwise.
                layoutAttributes.Add(PulseModulationEnabledAttribute); // Show Pulse-Specific Rows
            }
            return layoutAttributes;
        }

        /// <summary>
        /// Builds a new list on each call: the plain attributes, then the attributes of each
        /// automatic configuration, then the port and de-embedding attributes.
        /// </summary>
        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            var attributes = CollectConfigurationAttributes();
            // Each automatic configuration contributes its own attributes, so the list holds more
            // than the primary values.
            CollectAutoAttributeConfigurations().ForEach((configuration) => attributes.AddRange(configuration.CollectSynchronizedAttributes()));

            attributes.AddRange(PortConfiguration.CollectSynchronizedAttributes());
            attributes.AddRange(DeembeddingConfiguration.CollectSynchronizedAttributes());
            return attributes;
        }

        /// <summary>
        /// Tier one is the compact section: frequency and one level row, the port row, and the
        /// selected path. Power level is preferred; the IQ level is shown only when power level is
        /// not supported.
        /// </summary>
        public void AddTierOneSettingsPanelViewModelAttributes(ISettingsPanelViewModelAttributeBuilder builder, IChannelViewModel channelViewModel)
        {
            var tierTwoListItem = SettingsPanelGroupTierTwoInformationFactory.CreateSettingsPanelTierTwoInformation(
                                        Constants.InstrumentSettingsTierTwoWindowIdentifier, TierTwoItemIdentifier,
                                        new HelpSource(HelpIdentifier.RfSettings));
            // The lambda defers building the header until the view asks for it, so it uses the
            // channel view model as it is at that time.
            var tierTwoBasedHeader = new CustomVisualFactory(() => channelViewModel.CreateRFHeaderView(this));
            using (builder.AddSection(Strings.RFHeader, tierTwoListItem, tierTwoBasedHeader))
            {
                using (builder.AddRow())
                {
                    builder.AddItem(Frequency.CreateViewModelAttribute(builder.AttributeUpdater, builder.Parent));
                    if (_rfCapabilities.PowerLevelSupported)
                    {
                        builder.AddItem(PowerLevel.CreateViewModelAttribute(builder.AttributeUpdater,
                            builder.Parent));
                    } else if (_rfCapabilities.IQOutPortSupported)
                    {
                        builder.AddItem(OutPortIQLevel.CreateViewModelAttribute(builder.AttributeUpdater,
                            builder.Parent));
                    }
                }
                //We may have a situation where a Port configuration has been read from the driver but the target device doesn't
                //expose a pin map, in this case we still show the configuration, otherwise we cannot support multiple ports.
                if (PortConfiguration.IsPortConfigurable)
                {
                    // With an active pin map the port row also carries the de-embedding button;
                    // otherwise the port selector sits alone in its row.
                    if (_pinMapService.IsActive)
                    {
                        using (builder.AddRow(_selectedPortAndDeembeddingButtonRowLayoutInformation))
                        {
                            builder.AddItem(PortConfiguration.CreatePortViewModelAttribute(builder.AttributeUpdater,
                                builder.Parent));
                            //We use a CustomVisual attribute so it can be placed in the same row as the first item.
                            builder.AddCustomItem(new CustomVisualFactory(() => channelViewModel.DeembeddingConfigurationViewModel.DeembeddingButton));
                        }
                    }
                    else
                    {
                        using (builder.AddRow())
                        {
                            builder.AddItem(PortConfiguration.CreatePortViewModelAttribute(builder.AttributeUpdater,
                                builder.Parent));
                        }
                    }
                }
                // Both the toggle and the device capability are needed; the toggle alone would
                // leave an unsupported path selector on screen.
                if (IFRFSigGenFeatureToggles.AreRfsgSM2FeaturesEnabled && _rfCapabilities.SelectedPathSupported)
                {
                    using (builder.AddRow())
                    {
                        builder.AddItem(SelectedPathAttribute.CreateEnumViewModelAttribute(builder.AttributeUpdater, builder.Parent, Strings.SelectedPath, EnumControlType.ComboBox));
                    }
                }
            }
        }

        /// <summary>
        /// Returns a list item whose contents are built later by the delegate, not here.
        /// </summary>
        public IInstrumentPanelsTierTwoListItem BuildTierTwoSettings(IAttributeUpdateStrategy updateStrategy, ChannelViewModel channelViewModel)
        {
            var viewModelAttributeListCreator = CreateTierTwoViewModelAttributeListCreatorDelegate(updateStrategy, channelViewModel);
            return InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(
                Strings.RFHeader, TierTwoItemIdentifier, viewModelAttributeListCreator);
        }

        /// <summary>
        /// De-embedding items are tied to the port object, so they follow whichever port is
        /// selected.
        /// </summary>
        public IInstrumentPanelsTierTwoListItem CollectDeembeddingTierTwoInformation(DeembeddingConfigurationViewModel deembeddingConfigurationViewModel)
        {
            return
                deembeddingConfigurationViewModel.CreateDeembeddingTierTwoListItem(
                    PortConfiguration.Port);
        }
        
        /// <summary>
        /// Writes the changed RF attributes, the automatic ones and the port, in the order Query
        /// reads them.
        /// </summary>
        public void Configure(IDriverOperations driverOperations, IChannelParameters channelParameters, IEnumerable<IAttribute> changedAttributes)
        {
            // Only driver attributes that appear in changedAttributes are written; unchanged ones
            // and attributes without a driver link are skipped.
            foreach (var attribute in _allAttributes.OfType<IDriverAttribute>().Where(changedAttributes.Contains))
            {
                attribute.Configure(driverOperations, channelParameters);
            }

            // Each automatic configuration receives the full change list and decides on its own
            // what to write.
            foreach (var autoAttributeConfiguration in _allAutoAttributeConfigurations)
            {
                autoAttributeConfiguration.Configure(driverOperations, channelParameters, changedAttributes);
            }

            // The port is written after the other attributes and receives only the source name
            // from the channel parameters.
            PortConfiguration.Configure(driverOperations, channelParameters.Source, changedAttributes);
        }

        /// <summary>
        /// Reads every driver attribute, whether or not it changed, then the automatic
        /// configurations, port, de-embedding and available paths, and finally reformats the
        /// settling value if its unit changed.
        /// </summary>
        public void Query(IDriverOperations driverOperations, IChannelParameters channelParameters,
            BatchedAttributeSetter attributeSetter, bool queryDesired,
            bool logDebugControlConfiguration)
        {
            // Unlike Configure, no filter is applied here: every driver attribute is read back.
            foreach (var attribute in _allAttributes.OfType<IDriverAttribute>())
            {
                attribute.Query(driverOperations, channelParameters, queryDesired);
            }

            foreach (var autoAttributeConfiguration in _allAutoAttributeConfigurations)
            {
                autoAttributeConfiguration.Query(driverOperations, channelParameters, attributeSetter, queryDesired);
            }

            // The port is queried before de-embedding because the de-embedding query is given the
            // port's current value.
            PortConfiguration.Query(driverOperations, channelParameters.Source, queryDesired);
            DeembeddingConfiguration.Query(driverOperations, channelParameters.Source,
                PortConfiguration.Port.CurrentValue, queryDesired);
            if (IFRFSigGenFeatureToggles.AreRfsgSM2FeaturesEnabled)
            {
                // Refreshes the path choices on each query so the selector follows the paths the
                // driver reports now.
                AvailablePathsQuery(driverOperations, channelParameters.Source, queryDesired);
            }

            // Runs after the automatic configurations have been queried, so the unit read from the
            // driver is the one applied to the settling value's format.
            if (FrequencySettlingUnitsAttributeConfiguration.PrimaryAttribute.Changed)
            {
                UpdateFrequencySettlingAttributeUnits();
            }
        }
        
        
        /// <summary>
        /// Always returns an empty sequence.
        /// </summary>
        public IEnumerable<IAttributeDisplayInformation> CollectAttributesForTestStandExport()
        {
            return Enumerable.Empty<IAttributeDisplayInformation>();
        }
        
        /// <summary>
        /// Only the port configuration holds values that override the driver default, so it is the
        /// one reset.
        /// </summary>
        public void ResetUIOnlyAttributes()
        {
            PortConfiguration.ResetAttributesThatOverrideDriverDefault();
        }
        #endregion

        #region Private properties
        /// <summary>
        /// Private properties are reached only through this class; the driver lists and the view
        /// builders refer to them directly.
        /// </summary>
        private IEnumAttribute<string> ReferenceClockSource { get; }
        private IDoubleAttribute ReferenceClockRate { get; }
        private IDoubleAttribute ExternalGain { get; }
        private IEnumAttribute<string> ReferenceClockExportOutputTerminal { get; }
        private IPortConfiguration PortConfiguration { get; }
        private IEnumAttribute<AllowOutOfSpecificationUserSettings> AllowOutOfSpecificationUserSettingsAttribute { get; }
        private IEnumAttribute<PowerLevelType> PowerLevelTypeAttribute { get; }
        private IDoubleAttribute PeakEnvelopePowerAttribute { get; }
        private IAutoAttributeConfiguration AmplitudeSettlingAttributeConfiguration { get; }
        private IAutoAttributeConfiguration PhaseOffsetAttributeConfiguration { get; }
        private IAutoAttributeConfiguration FrequencySettlingUnitsAttributeConfiguration { get; }
        private IAutoAttributeConfiguration FrequencySettlingAttributeConfiguration { get; }
        private IDoubleAttribute CorrectionTemperatureAttribute { get; }
        private IEnumAttribute<AutomaticThermalCorrection> AutomaticThermalCorrectionAttribute { get; }
        private IAutoAttributeConfiguration ThermalCorrectionHeadroomRangeAttributeConfiguration { get; }
        private IAutoAttributeConfiguration ThermalCorrectionTemperatureResolutionAttributeConfiguration { get; }
        private IBooleanAttribute PulseModulationEnabledAttribute { get; }
        private IEnumAttribute<PulseModulationMode> PulseModulationModeAttribute { get; }
        private IEnumAttribute<PulseModulationActiveLevel> PulseModulationActiveLevelAttribute { get; }
        private IEnumAttribute<string> PulseModulationSourceAttribute { get; }
        private IEnumAttribute<string> ExportedPulseModulationEventOutputTerminalAttribute { get; }
        private IEnumAttribute<ExportedPulseModulationEventActiveLevel> ExportedPulseModulationEventActiveLevelAttribute { get; }
        private IEnumAttribute<string> SelectedPathAttribute { get; }
        #endregion


        #region Private summarizers

        /// <summary>
        /// Shared by the correction temperature and both thermal correction settings: Celsius with
        /// two digits of precision.
        /// </summary>
        private static DoubleValueFormatter MakeTemperatureValueFormatter()
        {
            return NumericValueFormatterFactory.CreateDigitsOfPrecisionDoubleValueFormatter(UnitsFactory.CreateMetricUnits(Units.Celsius), 2);
        }

        

        
        /// <summary>
        /// Order here is the order Configure writes and Query reads the plain attributes. Toggled
        /// attributes are appended only when their toggle is on, which keeps null entries out of
        /// the list.
        /// </summary>
        private IList<IAttribute> CollectConfigurationAttributes()
        {
            var configurationAttributes = new List<IAttribute>()
            {
                Frequency,
                PowerLevel,
                OutputEnabled,
                ReferenceClockSource,
                ReferenceClockRate,
                ExternalGain,
                ReferenceClockExportOutputTerminal,
                OutPortIQLevel,
                _outPortIQCommonModeOffset,
                _outPortIQLoadImpedance,
                AllowOutOfSpecificationUserSettingsAttribute,
                PowerLevelTypeAttribute,
                PeakEnvelopePowerAttribute,
                CorrectionTemperatureAttribute,
                AutomaticThermalCorrectionAttribute,
            };

            if (IFRFSigGenFeatureToggles.IsPulseModulationEnabled)
            {
                configurationAttributes.AddRange(new List<IAttribute>
                {
                    PulseModulationEnabledAttribute,
                    PulseModulationModeAttribute,
                    PulseModulationActiveLevelAttribute,
                    PulseModulationSourceAttribute,
                    ExportedPulseModulationEventOutputTerminalAttribute,
                    ExportedPulseModulationEventActiveLevelAttribute
                });
            }

            if (IFRFSigGenFeatureToggles.AreRfsgSM2FeaturesEnabled)
            {
                configurationAttributes.Add(SelectedPathAttribute);
            }
            return configurationAttributes;
        }

        /// <summary>
        /// Returns a new array on each call; the frequency settling value comes before its unit in
        /// this order.
        /// </summary>
        private IEnumerable<IAutoAttributeConfiguration> CollectAutoAttributeConfigurations()
        {
            return new[]
            {
                FrequencySettlingAttributeConfiguration,
                FrequencySettlingUnitsAttributeConfiguration,
                AmplitudeSettlingAttributeConfiguration,
                PhaseOffsetAttributeConfiguration,
                ThermalCorrectionHeadroomRangeAttributeConfiguration,
                ThermalCorrectionTemperatureResolutionAttributeConfiguration
            };
        }

        /// <summary>
        /// The returned delegate builds the tier-two attribute list each time it is called, reading
        /// current values then, so a rebuild after a layout change shows rows such as the reference
        /// clock rate or the pulse details according to the new values.
        /// </summary>
        private ViewModelAttributeListCreatorDelegate CreateTierTwoViewModelAttributeListCreatorDelegate(
            IAttributeUpdateStrategy updateStrategy, ChannelViewModel channelViewModel)
        {
            return () =>
            {
                var builder = new TierTwoViewModelAttributeBuilder(updateStrategy);
                BuildTierTwoRFGroup(builder);
                BuildTierTwoReferenceClockGroup(builder);
                // De-embedding rows sit between the reference clock group and the pulse group and
                // are tied to the current port.
                channelViewModel.DeembeddingConfigurationViewModel.AddTierTwoViewModelAttributes(builder, PortConfiguration.Port);
                if (IFRFSigGenFeatureToggles.IsPulseModulationEnabled)
                {
                    BuildTierTwoPulseModulation(builder);
                }
                BuildTierTwoAdvanced(builder);
                BuildTierTwoFrequencySettling(builder);
                BuildTierTwoThermalCorrection(builder);
                return builder.ViewModelAttributes;
            };
        }

        /// <summary>
        /// Power level and the IQ settings are alternatives: when power level is supported the
        /// three IQ rows are not shown even if IQ output is also supported.
        /// </summary>
        private void BuildTierTwoRFGroup(TierTwoViewModelAttributeBuilder builder)
        {
            using (builder.AddGroup(Strings.RFHeader))
            {
                builder.AddItem(Frequency.CreateViewModelAttribute(builder.AttributeUpdater, builder.Parent));
                if (_rfCapabilities.PowerLevelSupported)
                {
                    builder.AddItem(PowerLevel.CreateViewModelAttribute(builder.AttributeUpdater, builder.Parent));
                } else if (_rfCapabilities.IQOutPortSupported)
                {
                    builder.AddItem(OutPortIQLevel.CreateViewModelAttribute(builder.AttributeUpdater, builder.Parent));
                    builder.AddItem(_outPortIQCommonModeOffset.CreateViewModelAttribute(builder.AttributeUpdater,
                        builder.Parent));
                    builder.AddItem(_outPortIQLoadImpedance.CreateViewModelAttribute(builder.AttributeUpdater,
                        builder.Parent));
                }
                if (_rfCapabilities.ExternalGainSupported)
                {
                    builder.AddItem(ExternalGain.CreateViewModelAttribute(builder.AttributeUpdater, builder.Parent));
                }
                //We may have a situation where a Port configuration has been read from the driver but the target device doesn't
                //expose a pin map, in this case we still show the configuration, otherwise we cannot support multiple ports.
                if (PortConfiguration.IsPortConfigurable)
                {
                    builder.AddItem(PortConfiguration.CreatePortViewModelAttribute(builder.AttributeUpdater, builder.Parent));
                }
                if (IFRFSigGenFeatureToggles.AreRfsgSM2FeaturesEnabled && _rfCapabilities.SelectedPathSupported)
                {
                    builder.AddItem(SelectedPathAttribute.CreateEnumViewModelAttribute(builder.AttributeUpdater, builder.Parent, Strings.SelectedPath, EnumControlType.ComboBox));
                }
                // Output enabled is shown as a combo box built from the two on and off labels of
                // the boolean attribute.
                builder.AddItem(OutputEnabled.CreateEnumViewModelAttribute(builder.AttributeUpdater, builder.Parent, Strings.OutputEnabled, EnumControlType.ComboBox));
            }
        }

        private void BuildTierTwoReferenceClockGroup(TierTwoViewModelAttributeBuilder builder)
        {
            using (builder.AddGroup(Strings.ReferenceClock))
            {
                builder.AddItem(ReferenceClockSource.CreateEnumViewModelAttribute(builder.AttributeUpdater,
                    builder.Parent, Strings.ReferenceClockSourceShortName, EnumControlType.ComboBox));
                // Reads the current source; for example with "REF IN" the rate row appears, with
                // "Onboard clock" it does not.
                if (_validRefClockSourcesForRefClockRate.Contains(ReferenceClockSource.CurrentValue))
                {
                    builder.AddItem(ReferenceClockRate.CreateViewModelAttribute(builder.AttributeUpdater,
                        builder.Parent));
                }
                builder.AddItem(ReferenceClockExportOutputTerminal.CreateEnumViewModelAttribute(builder.AttributeUpdater,
                    builder.Parent, Strings.ReferenceClockExportOutputTerminalShortName, EnumControlType.ComboBox));
            }
        }

        /// <summary>
        /// Power level type and peak envelope power are shown read-only, matching their always
        /// read-only access. Phase offset is always shown, without a capability check.
        /// </summary>
        private void BuildTierTwoAdvanced(TierTwoViewModelAttributeBuilder builder)
        {
            using (builder.AddGroup(Strings.AdvancedHeader))
            {
                builder.AddItem(
                    AllowOutOfSpecificationUserSettingsAttribute.CreateEnumViewModelAttribute(builder.AttributeUpdater,
                        builder.Parent, Strings.AllowOutOfSpecificationUserSettings, EnumControlType.ComboBox));

                if (_rfCapabilities.SupportedPowerLevelTypes.Any())
                {
                    builder.AddItem(PowerLevelTypeAttribute.CreateReadOnlyEnumViewModelAttribute(builder.AttributeUpdater, builder.Parent, Strings.PowerLevelType));
                }

                if (_rfCapabilities.PeakEnvelopePowerSupported)
                {
                    builder.AddItem(PeakEnvelopePowerAttribute.CreateReadOnlyDoubleViewModelAttribute(
                        builder.AttributeUpdater, builder.Parent, Strings.PeakEnvelopePower));
                }

                if (_rfCapabilities.AmplitudeSettlingSupported)
                {
                    AmplitudeSettlingAttributeConfiguration.AddViewModelAttribute(builder);
                }

                PhaseOffsetAttributeConfiguration.AddViewModelAttribute(builder);
            }   
        }

        /// <summary>
        /// The whole group is skipped when the device lacks frequency settling; the unit row comes
        /// before the value row it governs.
        /// </summary>
        private void BuildTierTwoFrequencySettling(TierTwoViewModelAttributeBuilder builder)
        {
            if (_rfCapabilities.FrequencySettlingSupported)
            {
                using (builder.AddGroup(Strings.FrequencySettling))
                {
                    FrequencySettlingUnitsAttributeConfiguration.AddViewModelAttribute(builder);
                    FrequencySettlingAttributeConfiguration.AddViewModelAttribute(builder);   
                }
            }
        }

        /// <summary>
        /// Correction temperature, the automatic correction switch and temperature resolution are
        /// always shown; only the headroom range depends on a capability.
        /// </summary>
        private void BuildTierTwoThermalCorrection(TierTwoViewModelAttributeBuilder builder)
        {
            using (builder.AddGroup(Strings.ThermalCorrectionHeader))
            {
                builder.AddItem(CorrectionTemperatureAttribute.CreateViewModelAttribute(
                    builder.AttributeUpdater, builder.Parent));
                builder.AddItem(
                    AutomaticThermalCorrectionAttribute.CreateEnumViewModelAttribute(builder.AttributeUpdater,
                        builder.Parent, Strings.AutomaticThermalCorrection, EnumControlType.ComboBox));

                if (_rfCapabilities.ThermalCorrectionHeadroomRangeSupported)
                {
                    ThermalCorrectionHeadroomRangeAttributeConfiguration.AddViewModelAttribute(builder);
                }

                ThermalCorrectionTemperatureResolutionAttributeConfiguration.AddViewModelAttribute(builder);
            }

            
        }

        /// <summary>
        /// The group appears only on devices that support pulse modulation, and the detail rows
        /// only while pulse modulation is enabled; GetAttributesCausingLayoutChange includes the
        /// enabled attribute so toggling it rebuilds these rows.
        /// </summary>
        private void BuildTierTwoPulseModulation(TierTwoViewModelAttributeBuilder builder)
        {
            if (_rfCapabilities.PulseModulationSupported)
            {
                using (builder.AddGroup(Strings.PulseModulationHeader))
                {
                    builder.AddItem(PulseModulationEnabledAttribute.CreateEnumViewModelAttribute(builder.AttributeUpdater,
                        builder.Parent, Strings.PulseModulationEnabledLabel, EnumControlType.ComboBox));
                    if (PulseModulationEnabledAttribute.CurrentValue)
                    {
                        builder.AddItem(PulseModulationModeAttribute.CreateEnumViewModelAttribute(
                            builder.AttributeUpdater, builder.Parent, Strings.PulseModulationMode,
                            EnumControlType.ComboBox));
                        builder.AddItem(PulseModulationActiveLevelAttribute.CreateEnumViewModelAttribute(
                            builder.AttributeUpdater, builder.Parent, Strings.PulseModulationActiveLevel,
                            EnumControlType.ComboBox));
                        builder.AddItem(PulseModulationSourceAttribute.CreateEnumViewModelAttribute(
                            builder.AttributeUpdater, builder.Parent, Strings.PulseModulationSource,
                            EnumControlType.ComboBox));
                        builder.AddItem(ExportedPulseModulationEventOutputTerminalAttribute.CreateEnumViewModelAttribute(
                            builder.AttributeUpdater, builder.Parent, Strings.ExportedPulseModulationEventOutputTerminal,
                            EnumControlType.ComboBox));
                        builder.AddItem(ExportedPulseModulationEventActiveLevelAttribute.CreateEnumViewModelAttribute(
                            builder.AttributeUpdater, builder.Parent, Strings.ExportedPulseModulationEventActiveLevel,
                            EnumControlType.ComboBox));
                    }
                }
            }
        }
        #endregion

        #region Auxiliary methods
        /// <summary>
        /// Rewrites the unit and format of the frequency settling value to match its unit
        /// attribute. Both casts rely on the Create methods having built an integer enum attribute
        /// and a DoubleAttribute; another type would throw.
        /// </summary>
        private void UpdateFrequencySettlingAttributeUnits()
        {
            var frequencySettlingUnit = ((IEnumAttribute<FrequencySettlingUnits>)FrequencySettlingUnitsAttributeConfiguration.PrimaryAttribute).CurrentValue;
            switch (frequencySettlingUnit)
            {
                // Both seconds units show the value in seconds with micro, milli or no prefix and
                // eight significant digits.
                case FrequencySettlingUnits.SecondsAfterIO:
                case FrequencySettlingUnits.SecondsAfterLock:
                    ((DoubleAttribute)FrequencySettlingAttributeConfiguration.PrimaryAttribute).Units = UnitsFactory.CreateMetricUnits(
                        Units.Seconds,
                        new List<MetricPrefix>()
                        {
                            MetricPrefix.Micro,
                            MetricPrefix.Milli,
                            MetricPrefix.None,
                        });
                    ((DoubleAttribute)FrequencySettlingAttributeConfiguration.PrimaryAttribute).UpdateFormatting(DoubleFormattingMode.SignificantDigits, 8);
                    break;
                // Ppm values are plain counts with the same three significant digits used at
                // creation. Any unit not listed in this switch leaves the formatting as it was.
                case FrequencySettlingUnits.Ppm:
                    ((DoubleAttribute)FrequencySettlingAttributeConfiguration.PrimaryAttribute).Units = UnitsFactory.CreateMetricUnits(Units.Counts);
                    ((DoubleAttribute)FrequencySettlingAttributeConfiguration.PrimaryAttribute).UpdateFormatting(DoubleFormattingMode.SignificantDigits, SignificantPpmDigits);
                    break;
            }
        }
       
        /// <summary>
        /// Marks each attribute the device cannot handle as not available; called once in the main
        /// constructor after every attribute is created.
        /// </summary>
        private void MarkUnsupportedAttributesNotAvailable()
        {
            if (_rfCapabilities.ExternalGainSupported == false)
                ExternalGain.MarkNotAvailable();
            if (_rfCapabilities.PowerLevelSupported == false)
                PowerLevel.MarkNotAvailable();
            if (_rfCapabilities.IQOutPortSupported == false)
            {
                OutPortIQLevel.MarkNotAvailable();
                _outPortIQCommonModeOffset.MarkNotAvailable();
                _outPortIQLoadImpedance.MarkNotAvailable();
            }
            // No supported power level types means the type attribute is marked not available as a
            // whole.
            if (_rfCapabilities.SupportedPowerLevelTypes.Any() == false)
            {
                PowerLevelTypeAttribute.MarkNotAvailable();
            }
            if (_rfCapabilities.PeakEnvelopePowerSupported == false)
            {
                PeakEnvelopePowerAttribute.MarkNotAvailable();
            }
            if (_rfCapabilities.AmplitudeSettlingSupported == false)
            {
                AmplitudeSettlingAttributeConfiguration.MarkNotAvailable();
            }
            if (_rfCapabilities.FrequencySettlingSupported == false)
            {
                FrequencySettlingAttributeConfiguration.MarkNotAvailable();
                FrequencySettlingUnitsAttributeConfiguration.MarkNotAvailable();
            }
            if (_rfCapabilities.ThermalCorrectionHeadroomRangeSupported == false)
            {
                ThermalCorrectionHeadroomRangeAttributeConfiguration.MarkNotAvailable();
            }
            // The toggle check comes first because the pulse attributes are null when the toggle
            // is off.
            if (IFRFSigGenFeatureToggles.IsPulseModulationEnabled && _rfCapabilities.PulseModulationSupported == false)
            {
                PulseModulationEnabledAttribute.MarkNotAvailable();
                PulseModulationModeAttribute.MarkNotAvailable();
                PulseModulationActiveLevelAttribute.MarkNotAvailable();
                PulseModulationSourceAttribute.MarkNotAvailable();
                ExportedPulseModulationEventOutputTerminalAttribute.MarkNotAvailable();
                ExportedPulseModulationEventActiveLevelAttribute.MarkNotAvailable();
            }
            // Marking the path attribute unavailable here also makes AvailablePathsQuery return
            // early.
            if (IFRFSigGenFeatureToggles.AreRfsgSM2FeaturesEnabled && _rfCapabilities.SelectedPathSupported == false)
            {
                SelectedPathAttribute.MarkNotAvailable();
            }
        }

        #endregion

        #region Attribute Creation
        /// <summary>
        /// Frequency accepts any double and starts at 1e9 Hz; the formatter shows ones-place
        /// precision with the prefixes allowed for hertz attributes.
        /// </summary>
        private IDoubleAttribute CreateFrequencyAttribute()
        {
            var frequencyValueFormatter = NumericValueFormatterFactory.CreateOnesPlaceDoubleValueFormatter
                (UnitsFactory.CreateMetricUnits(Units.Hertz,InstrumentFramework.Constants.UnitPrefixes.SupportedPrefixesForHertzAttributes));
            return AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeReadOnly,
                    UpdateBehavior.None, new HelpSource(HelpIdentifier.Frequency),
                    Double.MinValue, Double.MaxValue, 1e9,
                    _rfAttributesInfo.FrequencyAttributeInfo.AttributeId, Strings.Frequency, frequencyValueFormatter);
        }

        /// <summary>
        /// Power level in dBm with no prefix and two digits of precision; it starts at 0 dBm and
        /// accepts any double.
        /// </summary>
        private IDoubleAttribute CreatePowerLevelAttribute()
        {
            const MetricPrefix rangePrefix = MetricPrefix.None;
            var powerLevelValueFormatter = NumericValueFormatterFactory.CreateDigitsOfPrecisionDoubleValueFormatter
                (UnitsFactory.CreateMetricUnits(Units.DecibelMilliwatts,new List<MetricPrefix>(){rangePrefix}), 
                2);
            return AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeReadOnly,
                    UpdateBehavior.None, new HelpSource(HelpIdentifier.PowerLevel),
                    Double.MinValue, Double.MaxValue, 0,
                    _rfAttributesInfo.PowerLevelAttributeInfo.AttributeId, Strings.PowerLevel, powerLevelValueFormatter);
        }

        /// <summary>
        /// Starts off; the two strings are the labels for the true and false states.
        /// </summary>
        private IBooleanAttribute CreateOutputEnabledAttribute()
        {
            return AttributeFactory.CreateBooleanAttribute(AttributeAccessBehavior.MonitorModeReadOnly,
                    UpdateBehavior.None, new HelpSource(HelpIdentifier.OutputEnabled),
                    false,
                    _rfAttributesInfo.OutputEnabledAttributeInfo.AttributeId, Strings.OutputEnabled, Strings.On, Strings.Off);
        }
        
        /// <summary>
        /// Defaults to the onboard clock, which is a key of the source table.
        /// </summary>
        private IEnumAttribute<string> CreateReferenceClockSourceAttribute()
        {
            return AttributeFactory.CreateStringEnumAttribute(AttributeAccessBehavior.MonitorModeReadOnly,
                    UpdateBehavior.None, new HelpSource(HelpIdentifier.ReferenceClockSource),
                    _referenceClockSourceEnumValuePairs,
                    _rfAttributesInfo.ReferenceClockSourceAttributeInfo, "Onboard clock",
                    Strings.ReferenceClockSource);
        }

        /// <summary>
        /// Rate must be zero or more and is shown in megahertz with five significant digits; for
        /// example a 10 MHz reference shows as 10 MHz rather than 10000000 Hz.
        /// </summary>
        private IDoubleAttribute CreateReferenceClockRateAttribute()
        {
            const MetricPrefix rangePrefix = MetricPrefix.Mega;
            var referenceClockRateFormatter = NumericValueFormatterFactory.CreateSignificantDigitsDoubleValueFormatter
                (UnitsFactory.CreateMetricUnits(Units.Hertz, new List<MetricPrefix>() { rangePrefix }),
                5);
            return AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeReadOnly,
                    UpdateBehavior.None, new HelpSource(HelpIdentifier.ReferenceClockRate),
                    0, Double.MaxValue, 0,
                    _rfAttributesInfo.ReferenceClockRateAttributeInfo.AttributeId, Strings.ReferenceClockRateShortName,
                    referenceClockRateFormatter);
        }

        /// <summary>
        /// External gain is the one range here bounded by infinities instead of the double limits.
        /// </summary>
        private IDoubleAttribute CreateExternalGainAttribute()
        {
            const MetricPrefix rangePrefix = MetricPrefix.None;
            var externalGainFormatter = NumericValueFormatterFactory.CreateDigitsOfPrecisionDoubleValueFormatter
                (UnitsFactory.CreateMetricUnits(Units.Decibels,new List<MetricPrefix>(){rangePrefix}), 
                2);
            return AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeReadOnly, 
                UpdateBehavior.None, new HelpSource(HelpIdentifier.ExternalGain),
                Double.NegativeInfinity, Double.PositiveInfinity, 0,
                _rfAttributesInfo.ExternalGainAttributeInfo.AttributeId,
                Strings.ExternalGain,  externalGainFormatter);
        }

        /// <summary>
        /// Defaults to no export, a key of the export terminal table.
        /// </summary>
        private IEnumAttribute<string> CreateReferenceClockExportOutputTerminalAttribute()
        {
            return AttributeFactory.CreateStringEnumAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.None,
                new HelpSource(HelpIdentifier.ReferenceClockExportOutputTerminal),
                _referenceClockExportOutputTerminalEnumValuePairs, _rfAttributesInfo.ReferenceClockExportOutputTerminalAttributeInfo,
                "Do not export",
                Strings.ReferenceClockExportOutputTerminal);
        }

        /// <summary>
        /// The IQ level uses the same display name as the RF power level but in volts, with milli
        /// or no prefix and five significant digits.
        /// </summary>
        private IDoubleAttribute CreateIQOutPortLevelAttribute()
        {
            const MetricPrefix rangePrefix = MetricPrefix.Milli;
            var iqLevelValueFormatter = NumericValueFormatterFactory.CreateSignificantDigitsDoubleValueFormatter
                (UnitsFactory.CreateMetricUnits(Units.Volts,
                new List<MetricPrefix>() { rangePrefix, MetricPrefix.None }),
                5);
            return AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeReadOnly,
                    UpdateBehavior.None, new HelpSource(HelpIdentifier.IQOutPortLevel),
                    double.MinValue, double.MaxValue, 0,
                    _rfAttributesInfo.IQOutPortLevelAttributeInfo.AttributeId, Strings.PowerLevel, iqLevelValueFormatter);
        }

        /// <summary>
        /// Common mode offset is shown with micro, milli or no prefix and five significant digits.
        /// </summary>
        private IDoubleAttribute CreateIQOutPortCommonModeOffsetAttribute()
        {
            const MetricPrefix rangePrefix = MetricPrefix.Micro;
            var commonModeOffsetFormatter = NumericValueFormatterFactory.CreateSignificantDigitsDoubleValueFormatter
                (UnitsFactory.CreateMetricUnits(Units.Volts,
                new List<MetricPrefix>() { rangePrefix, MetricPrefix.Milli, MetricPrefix.None }),
                5);
            return AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeReadOnly,
                    UpdateBehavior.None, new HelpSource(HelpIdentifier.IQOutPortCommonModeOffset),
                    double.MinValue, double.MaxValue, 0,
                    _rfAttributesInfo.IQOutPortCommonModeOffsetAttributeInfo.AttributeId, 
                    Strings.CommonModeOffset, commonModeOffsetFormatter);
        }

        /// <summary>
        /// Load impedance must be zero or more and may show with no prefix or kilo, mega or giga.
        /// </summary>
        private IDoubleAttribute CreateIQOutPortLoadImpedanceAttribute()
        {
            const MetricPrefix rangePrefix = MetricPrefix.Unity;
            var iqLoadImpedanceFormatter = NumericValueFormatterFactory.CreateSignificantDigitsDoubleValueFormatter
                (UnitsFactory.CreateMetricUnits(Units.Ohms,
                new List<MetricPrefix>() { rangePrefix, MetricPrefix.Kilo, MetricPrefix.Mega, MetricPrefix.Giga }), 
                5,
                false);
            return AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeReadOnly,
                    UpdateBehavior.None, new HelpSource(HelpIdentifier.IQOutPortLoadImpedance),
                    0, double.MaxValue, 0,
                    _rfAttributesInfo.IQOutPortLoadImpedanceAttributeInfo.AttributeId, Strings.LoadImpedance,
                    iqLoadImpedanceFormatter);
        }

        /// <summary>
        /// Defaults to disabled.
        /// </summary>
        private IEnumAttribute<AllowOutOfSpecificationUserSettings> CreateAllowOutOfSpecificationUserSettingsAttribute()
        {
            return AttributeFactory.CreateIntegerEnumAttribute(AttributeAccessBehavior.MonitorModeReadOnly,
                    UpdateBehavior.None, new HelpSource(HelpIdentifier.AllowOutOfSpecificationUserSettings),
                    _allowOutOfSpecificationUserSettingsEnumValuePairs,
                    _rfAttributesInfo.AllowOutOfSpecificationUserSettingsAttributeInfo,
                    AllowOutOfSpecificationUserSettings.Disable, Strings.AllowOutOfSpecificationUserSettings);
        }

        /// <summary>
        /// Builds the choices from the supported types, or from the full table when none are
        /// listed; in that case MarkUnsupportedAttributesNotAvailable later marks the attribute not
        /// available.
        /// </summary>
        private IEnumAttribute<PowerLevelType> CreatePowerLevelTypeAttribute()
        {
            IDictionary<PowerLevelType, string> powerLevelTypeEnumValuePairs;

            if (_rfCapabilities.SupportedPowerLevelTypes.Any())
            {
                powerLevelTypeEnumValuePairs = _powerLevelTypeEnumValuePairs
                    .Where(kvp => _rfCapabilities.SupportedPowerLevelTypes.Contains(kvp.Key))
                    .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            }
            else
            {
                powerLevelTypeEnumValuePairs = _powerLevelTypeEnumValuePairs;
            }

            // PeakPower becomes the default when supported; otherwise the first key of the full
            // table is used, even if the filtered choices lack it. For example with both types
            // supported the choices are both and the default is PeakPower.
            var defaultValue = _rfCapabilities.SupportedPowerLevelTypes.Contains(PowerLevelType.PeakPower)
                ? PowerLevelType.PeakPower
                : _powerLevelTypeEnumValuePairs.Select(kvp => kvp.Key).First();

            // Always read-only, so the value only ever comes from the driver.
            return AttributeFactory.CreateIntegerEnumAttribute(AttributeAccessBehavior.AlwaysReadOnly,
                UpdateBehavior.None, new HelpSource(HelpIdentifier.PowerLevelType),
                powerLevelTypeEnumValuePairs, _rfAttributesInfo.PowerLevelTypeAttributeInfo,
                defaultValue, Strings.PowerLevelType);
        }

        private IDoubleAttribute CreatePeakEnvelopePowerAttribute()
        {
            const MetricPrefix rangePrefix = MetricPrefix.None;
            var peakEnvelopePowerValueFormatter = NumericValueFormatterFactory.CreateDigitsOfPrecisionDoubleValueFormatter
                (UnitsFactory.CreateMetricUnits(Units.DecibelMilliwatts, new List<MetricPrefix>() { rangePrefix }),
                2);
            // Always read-only; shown in tier two through a read-only double view attribute.
            return AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.AlwaysReadOnly,
                    UpdateBehavior.None, new HelpSource(HelpIdentifier.PeakEnvelopePower),
                    Double.MinValue, Double.MaxValue, 0,
                    _rfAttributesInfo.PeakEnvelopePowerAttributeInfo.AttributeId, Strings.PeakEnvelopePower,
                    peakEnvelopePowerValueFormatter);
        }

        /// <summary>
        /// Amplitude settling in decibels, zero or more, starting at 0.5 dB, wrapped in an
        /// automatic configuration that owns its driver attribute info.
        /// </summary>
        private IAutoAttributeConfiguration CreateAmplitudeSettlingAttributeConfiguration()
        {
            var amplitudeSettlingValueFormatter = NumericValueFormatterFactory.CreateDigitsOfPrecisionDoubleValueFormatter
                (UnitsFactory.CreateMetricUnits(Units.Decibels),
                2);

            var amplitudeSettlingAttribute = AttributeFactory.CreateDoubleAttribute(
                AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly, UpdateBehavior.None,
                new HelpSource(HelpIdentifier.AmplitudeSettling),
                0, double.MaxValue,
                0.5, _rfAttributesInfo.AmplitudeSettlingAttributeInfo.AttributeId,
                Strings.AmplitudeSettling,
                amplitudeSettlingValueFormatter);

            return new AutoAttributeConfiguration(_rfAttributesInfo.AmplitudeSettlingAttributeInfo, amplitudeSettlingAttribute);
        }

        private IAutoAttributeConfiguration CreatePhaseOffsetAttributeConfiguration()
        {
            // Phase offset in degrees with two digits of precision; any double is allowed and it
            // starts at 0.
            var phaseOffsetValueFormatter = NumericValueFormatterFactory.CreateDigitsOfPrecisionDoubleValueFormatter(UnitsFactory.CreateMetricUnits(Units.Degrees), 2);

            var phaseOffsetAttribute = AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly, UpdateBehavior.None, new HelpSource(HelpIdentifier.PhaseOffset), Double.MinValue, Double.MaxValue, 0, _rfAttributesInfo.PhaseOffsetAttributeInfo.AttributeId, Strings.PhaseOffset, phaseOffsetValueFormatter);

            return new AutoAttributeConfiguration(_rfAttributesInfo.PhaseOffsetAttributeInfo, phaseOffsetAttribute);
        }

        private IAutoAttributeConfiguration CreateFrequencySettlingUnitsAttributeConfiguration()
        {
            // Starts at ppm so its default agrees with the ppm format given to the settling value
            // below before any query.
            var frequencySettlingUnitsAttribute = AttributeFactory.CreateIntegerEnumAttribute(AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly, UpdateBehavior.None, new HelpSource(HelpIdentifier.FrequencySettlingUnits), _frequencySettlingUnitsEnumValuePairs, _rfAttributesInfo.FrequencySettlingUnitsAttributeInfo, FrequencySettlingUnits.Ppm, Strings.FrequencySettlingUnits);
            return new AutoAttributeConfiguration(_rfAttributesInfo.FrequencySettlingUnitsAttributeInfo, frequencySettlingUnitsAttribute);
        }

        private IAutoAttributeConfiguration CreateFrequencySettlingAttributeConfiguration()
        {
            // Starts in counts with three significant digits to match the ppm default of the unit
            // attribute; UpdateFrequencySettlingAttributeUnits swaps this when the unit changes.
            var frequencySettlingFormatter = NumericValueFormatterFactory.CreateSignificantDigitsDoubleValueFormatter(UnitsFactory.CreateMetricUnits(Units.Counts), SignificantPpmDigits, false);

            // Settling value must be zero or more and starts at 1.
            var frequencySettlingAttribute = AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly, UpdateBehavior.None, new HelpSource(HelpIdentifier.FrequencySettling), 0, Double.MaxValue, 1, _rfAttributesInfo.FrequencySettlingAttributeInfo.AttributeId, Strings.FrequencySettling, frequencySettlingFormatter);

            return new AutoAttributeConfiguration(_rfAttributesInfo.FrequencySettlingAttributeInfo, frequencySettlingAttribute);
        }

        private IDoubleAttribute CreateCorrectionTemperatureAttribute()
        {
            var correctionTemperatureFormatter = MakeTemperatureValueFormatter();
            // Always read-only, so it shows the temperature the driver reports.
            return AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.AlwaysReadOnly, UpdateBehavior.None, new HelpSource(HelpIdentifier.CorrectionTemperature), Double.MinValue, Double.MaxValue, 0, _rfAttributesInfo.CorrectionTemperatureAttributeInfo.AttributeId, Strings.CorrectionTemperature, correctionTemperatureFormatter);
        }

        private IEnumAttribute<AutomaticThermalCorrection> CreateAutomaticThermalCorrectionAttribute()
        {
            // Defaults to enabled, unlike most enum attributes here.
            return AttributeFactory.CreateIntegerEnumAttribute(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.None, new HelpSource(HelpIdentifier.AutomaticThermalCorrection), _automaticThermalCorrectionEnumValuePairs, _rfAttributesInfo.AutomaticThermalCorrectionAttributeInfo, AutomaticThermalCorrection.Enabled, Strings.AutomaticThermalCorrection);
        }

        private IAutoAttributeConfiguration CreateThermalCorrectionHeadroomRangeAttributeConfiguration()
        {
            var thermalCorrectionHeadroomRangeFormatter = MakeTemperatureValueFormatter();
            // Headroom range in Celsius, zero or more, starting at 5.
            IDoubleAttribute thermalCorrectionHeadroomRange = AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly, UpdateBehavior.None, new HelpSource(HelpIdentifier.ThermalCorrectionHeadroomRange), 0, Double.MaxValue, 5, _rfAttributesInfo.ThermalCorrectionHeadroomRangeAttributeInfo.AttributeId, Strings.ThermalCorrectionHeadroomRange, thermalCorrectionHeadroomRangeFormatter);
            return new AutoAttributeConfiguration(_rfAttributesInfo.ThermalCorrectionHeadroomRangeAttributeInfo, thermalCorrectionHeadroomRange);
        }

        private IAutoAttributeConfiguration CreateThermalCorrectionTemperatureResolutionAttributeConfiguration()
        {
            var thermalCorrectionTemperatureResolutionFormatter = MakeTemperatureValueFormatter();
            // Temperature resolution in Celsius, zero or more, starting at 0.2.
            IDoubleAttribute thermalCorrectionTemperatureResolution = AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly, UpdateBehavior.None, new HelpSource(HelpIdentifier.ThermalCorrectionTemperatureResolution), 0, Double.MaxValue, 0.2, _rfAttributesInfo.ThermalCorrectionTemperatureResolutionAttributeInfo.AttributeId, Strings.ThermalCorrectionTemperatureResolution, thermalCorrectionTemperatureResolutionFormatter);
            return new AutoAttributeConfiguration(_rfAttributesInfo.ThermalCorrectionTemperatureResolutionAttributeInfo, thermalCorrectionTemperatureResolution);
        }
                
        /// <summary>
        /// Starts disabled, so by default the tier-two pulse group shows only this row.
        /// </summary>
        private IBooleanAttribute CreatePulseModulationEnabledAttribute()
        {
            return AttributeFactory.CreateBooleanAttribute(AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.None, new HelpSource(HelpIdentifier.PulseModulationEnabled),
                false,
                _rfAttributesInfo.PulseModulationEnabledAttributeInfo.AttributeId, 
                Strings.PulseModulationEnabledLabel,
                Strings.PulseModulationEnabled, 
                Strings.PulseModulationDisabled);
        }

        private IEnumAttribute<PulseModulationActiveLevel> CreatePulseModulationActiveLevelAttribute()
        {
            return AttributeFactory.CreateIntegerEnumAttribute(AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.None, new HelpSource(HelpIdentifier.PulseModulationActiveLevel),
                _pulseModulationActiveLevelTypeEnumValuePairs, _rfAttributesInfo.PulseModulationActiveLevelAttributeInfo,
                PulseModulationActiveLevel.ActiveHigh, Strings.PulseModulationActiveLevel);
        }

        /// <summary>
        /// Defaults to the plain analog mode.
        /// </summary>
        private IEnumAttribute<PulseModulationMode> CreatePulseModulationModeAttribute()
        {
            return AttributeFactory.CreateIntegerEnumAttribute(AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.None, new HelpSource(HelpIdentifier.PulseModulationMode),
                _pulseModulationModeEnumValuePairs, _rfAttributesInfo.PulseModulationModeAttributeInfo,
                PulseModulationMode.Analog, Strings.PulseModulationMode);
        }

        private IEnumAttribute<ExportedPulseModulationEventActiveLevel> CreateExportedPulseModulationEventActiveLevel()
        {
            return AttributeFactory.CreateIntegerEnumAttribute(AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.None, new HelpSource(HelpIdentifier.PulseModulationEventActiveLevel),
                _exportedPulseModulationEventActiveLevelTypeEnumValuePairs, _rfAttributesInfo.ExportedPulseModulationEventActiveLevelAttributeInfo,
                ExportedPulseModulationEventActiveLevel.ActiveHigh, Strings.ExportedPulseModulationEventActiveLevel);
        }

        /// <summary>
        /// Defaults to the pulse input terminal.
        /// </summary>
        private IEnumAttribute<string> CreatePulseModulationSourceAttribute()
        {
            return AttributeFactory.CreateStringEnumAttribute(AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.None, new HelpSource(HelpIdentifier.PulseModulationSource),
                _pulseModulationSourceEnumValuePairs,
                _rfAttributesInfo.PulseModulationSourceAttributeInfo, "PulseIn",
                Strings.PulseModulationSource);
        }

        /// <summary>
        /// Defaults to no export.
        /// </summary>
        private IEnumAttribute<string> CreateExportedPulseModulationEventOutputTerminal()
        {
            return AttributeFactory.CreateStringEnumAttribute(AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.None, new HelpSource(HelpIdentifier.ExportMarkerEventOutputTerminal),
                _exportedPulseModulationEventOutputTerminalEnumValuePairs,
                _rfAttributesInfo.ExportedPulseModulationEventOutputTerminalAttributeInfo,
                "Do not export", Strings.ExportedPulseModulationEventOutputTerminal);
        }

        /// <summary>
        /// Starts with the one-entry path table; the choices are replaced later from the driver.
        /// </summary>
        private IEnumAttribute<string> CreateSelectedPathAttribute()
        {
            return AttributeFactory.CreateStringEnumAttribute(AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.None, new HelpSource(HelpIdentifier.SelectedPath),
                _selectedPathDummyEnumValuePairs, _rfAttributesInfo.SelectedPathAttributeInfo,
                DummyDefaultPath, Strings.SelectedPath, true);
        }

        /// <summary>
        /// Updates the path choices from the driver. It stops when the attribute is unavailable or
        /// when the driver returns no paths, and in that case the existing choices stay as they
        /// are.
        /// </summary>
        private void AvailablePathsQuery(IDriverOperations driverOperations, string source, bool queryDesired)
        {
            if (!SelectedPathAttribute.Available)
            {
                return;
            }
            driverOperations.GetAvailablePaths(source, queryDesired, out string[] availablePaths);
            if (availablePaths.Any() == false)
            {
                return;
            }

            // The current selection is passed along so it is kept even if the driver no longer
            // lists it.
            var selectedPath = SelectedPathAttribute.CurrentValue;
            UpdateSelectedPathAttribute(availablePaths, selectedPath, source);

        }

        private void UpdateSelectedPathAttribute(string[] availablePaths, string selectedPath, string source)
        {
            // Appending the current selection keeps it among the choices; for example available
            // ["A", "B"] with selected "C" becomes ["A", "B", "C"].
            if (availablePaths.Contains(selectedPath) == false)
            {
                availablePaths = availablePaths.Append(selectedPath).ToArray();
            }

            // Each path maps to itself, so the label shown is the raw path name.
            var newEnumValuePairs = new Dictionary<string, string>();
            for (int i = 0; i < availablePaths.Length; i++)
            {
                newEnumValuePairs.AddRangeIfNew(new Dictionary<string, string>() { { availablePaths[i], availablePaths[i] } });
            }
            // Replaces the choices and keeps the previous selection as the value in one call.
            SelectedPathAttribute.UpdateSupportedEnumValuePairsAndValue(newEnumValuePairs, selectedPath);
        }

        #endregion
    }
}
