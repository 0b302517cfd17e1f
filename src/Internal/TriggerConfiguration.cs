using System.Collections.Generic;
using System.Linq;
using System.Windows;
using NationalInstruments.InstrumentFramework.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// Configures the trigger functionality of an rf signal generator instrument.
    /// </summary>
    internal sealed class TriggerConfiguration : ITriggerConfiguration
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TriggerConfiguration"/> class.
        /// </summary>
        /// <param name="triggerAttributesInfo">Trigger attribute information.</param>
        /// <param name="triggerCapabilities">Trigger capabilities.</param>
        /// <param name="terminalsInformation">Information about terminals.</param>
        /// <param name="activeDevice">The active device associated with this channel.</param>
        public TriggerConfiguration(
            ITriggerAttributesInfo triggerAttributesInfo,
            ITriggerCapabilities triggerCapabilities,
            ITerminalsInformation terminalsInformation,
            string activeDevice)
        {
            // Fields are assigned before any attribute is created because the Create methods read
            // the capabilities, attribute info, terminal information and active device.
            _activeDevice = activeDevice;
            _terminalsInformation = terminalsInformation;
            _triggerAttributesInfo = triggerAttributesInfo;
            _triggerCapabilities = triggerCapabilities;

            // This boolean is used to force a trigger after the trigger is configured.
            ForceTrigger = CreateForceTriggerAttribute();

            // The StartTriggerType is used to bring the user's attention to the
            // StartTriggerDigitalEdgeSource and StartTriggerDigitalEdgeEdge attributes.
            // It must be completed first to ensure no out-of-range values when other attributes are configured.
            StartTriggerType = CreateStartTriggerTypeAttribute();

            // The digital edge source controls UI by enabling or disabling the digital edge edge attribute.
            // It must be completed second to ensure no out-of-range values when other attributes are configured.
            StartTriggerDigitalEdgeSource = CreateStartTriggerDigitalEdgeSourceAttribute();
            // Edge and export terminal have fixed value lists, so they need nothing from the
            // attributes created before them.
            StartTriggerDigitalEdgeEdge = CreateStartTriggerDigitalEdgeEdgeAttribute();
            StartTriggerExportOutputTerminal = CreateStartTriggerExportOutputTerminalAttribute();

            // If requirements are added for an attribute that the driver does not support, this method will
            // mark that attribute explicitly not available and ensure that this class does not configure it.
            MarkUnsupportedAttributesNotAvailable();

            // 'AllAttributes' is expensive to calculate, so it's calculated once at construct time and cached.
            _allAttributes = CollectSynchronizedAttributes();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TriggerConfiguration" /> class.
        /// </summary>
        /// <param name="clone">Instance to clone from.</param>
        /// <param name="triggerAttributesInfo">Attribute information.</param>
        /// <param name="triggerCapabilities">Trigger capabilities.</param>
        private TriggerConfiguration(
            TriggerConfiguration clone,
            ITriggerAttributesInfo triggerAttributesInfo,
            ITriggerCapabilities triggerCapabilities)
        {
            // A duplicate keeps the original's device and terminal information, while attribute
            // info and capabilities come in as parameters.
            _activeDevice = clone._activeDevice;
            _terminalsInformation = clone._terminalsInformation;
            _triggerAttributesInfo = triggerAttributesInfo;
            _triggerCapabilities = triggerCapabilities;

            // Every attribute is duplicated rather than shared, so changing the copy leaves the
            // original configuration untouched.
            StartTriggerType = clone.StartTriggerType.DuplicateEnum();
            StartTriggerDigitalEdgeSource = clone.StartTriggerDigitalEdgeSource.DuplicateEnum();
            StartTriggerDigitalEdgeEdge = clone.StartTriggerDigitalEdgeEdge.DuplicateEnum();
            StartTriggerExportOutputTerminal = clone.StartTriggerExportOutputTerminal.DuplicateEnum();

            // The clone is not passed through MarkUnsupportedAttributesNotAvailable; availability
            // comes over with the duplicated attributes.
            ForceTrigger = clone.ForceTrigger.Duplicate();

            // 'AllAttributes' is expensive to calculate, so it's calculated once at construct time and cached.
            _allAttributes = CollectSynchronizedAttributes();
        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        /// Gets the ForceTrigger attribute.
        /// Forces a start trigger.
        /// </summary>
        public IBooleanAttribute ForceTrigger { get; }

        /// <summary>
        /// Gets the StartTriggerType attribute.
        /// Specifies the source of the Start trigger.
        /// </summary>
        public IEnumAttribute<StartTriggerType> StartTriggerType { get; }

        #endregion Properties

        #region IChannelConfiguration implementation

        /// <summary>
        /// Gets if this instance has successfully mapped and configured all instrument specific attributes.
        /// </summary>
        public bool IsInstrumentConfigurationComplete
        {
            get
            {
                // Always true: every attribute here is created in the constructor, so nothing is
                // left to map.
                return true;
            }
        }

        #endregion // IChannelConfiguration implementation

        #region Internal Properties

        /// <summary>
        /// Gets the StartTriggerDigitalEdgeSource attribute.
        /// Specifies the terminal of the digital edge Start trigger.
        /// </summary>
        internal IEnumAttribute<string> StartTriggerDigitalEdgeSource { get; }

        /// <summary>
        /// Gets the StartTriggerDigitalEdgeEdge attribute.
        /// Specifies the edge of the digital edge Start trigger.
        /// </summary>
        internal IEnumAttribute<TriggerEdge> StartTriggerDigitalEdgeEdge { get; }

        /// <summary>
        /// Gets the StartTriggerExportOutputTerminal attribute.
        /// Specifies whether to export and the terminal where the trigger is routed.
        /// </summary>
        internal IEnumAttribute<string> StartTriggerExportOutputTerminal { get; }

        #endregion Internal Properties

        #region ITriggerConfiguration implementation

        /// <summary>
        /// Duplicates this instance.
        /// </summary>
        /// <returns>A new instance of this type with the same configuration</returns>
        public IRFSigGenConfiguration Duplicate()
        {
            // The current attribute info and capabilities are passed along, so the clone shares
            // them with this instance.
            return new TriggerConfiguration(this, _triggerAttributesInfo, _triggerCapabilities);
        }

        /// <summary>
        /// Collects attributes that may cause a layout change in the instrument panels.
        /// </summary>
        /// <returns>Attributes that may cause a layout change in the instrument panels.</returns>
        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange()
        {
            // Changing StartTriggerType can cause a mode change in the UI.
            return new IAttribute[] { StartTriggerType };
        }

        /// <summary>
        /// Collects attributes in the Trigger Configuration.
        /// </summary>
        /// <returns>Collected attributes.</returns>
        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            // Force trigger is listed last; the list order is the order callers see in
            // AllAttributes.
            var attributes = new List<IAttribute>
            {
                StartTriggerType,
                StartTriggerDigitalEdgeSource,
                StartTriggerDigitalEdgeEdge,
                StartTriggerExportOutputTerminal,
                ForceTrigger
            };
            return attributes;
        }

        /// <summary>
        /// Populates the SettingsPanelViewModelAttributeBuilder properties with this configuration.
        /// </summary>
        /// <param name="builder">Settings Panel attribute builder.</param>
        /// <param name="channelViewModel">The channel view model, in the context of which the panel builder is being built.</param>
        public void AddTierOneSettingsPanelViewModelAttributes(ISettingsPanelViewModelAttributeBuilder builder, IChannelViewModel channelViewModel)
        {
            // When the start trigger is unsupported, the trigger section is left out of tier one
            // entirely.
            if (!_triggerCapabilities.StartTriggerSupported)
            {
                return;
            }

            // The header visual is built lazily by the factory, so the channel view model is only
            // asked for it when the section is shown.
            var visualFactory = new CustomVisualFactory(() =>
                        channelViewModel.CreateTriggerHeaderSection(
                        builder.AttributeUpdater,
                        this));

            ISettingsPanelGroupTierTwoInformation tierTwoInformation = SettingsPanelGroupTierTwoInformationFactory.CreateSettingsPanelTierTwoInformation(
                    Constants.InstrumentSettingsTierTwoWindowIdentifier,
                    TierTwoItemIdentifier,
                    new HelpSource(HelpIdentifier.TriggerSettings));

            using (builder.AddSection(
                Resources.Strings.TriggerHeader,
                tierTwoInformation,
                visualFactory))
            {

                using (builder.AddRow())
                {
                    // The edge source row is only added for a digital edge trigger; for other
                    // types the row stays empty.
                    if (StartTriggerType.CurrentValue == RFSigGen.StartTriggerType.DigitalEdge)
                    {
                        builder.AddItem(StartTriggerDigitalEdgeSource.CreateViewModelAttribute(
                        builder.AttributeUpdater, builder.Parent));
                    }
                }
            }
        }

        /// <summary>
        /// Builds the list item for this configuration in the second tier of the instrument panels.
        /// </summary>
        /// <param name="updateStrategy">The ViewModelAttributeUpdateStrategy.</param>
        /// <param name="channelViewModel">The channel view model, in the context of which the settings are being built.</param>
        public IInstrumentPanelsTierTwoListItem BuildTierTwoSettings(IAttributeUpdateStrategy updateStrategy,
            ChannelViewModel channelViewModel)
        {
            ViewModelAttributeListCreatorDelegate viewModelAttributeListCreator =
                CreateTierTwoViewModelAttributeListCreatorDelegate(updateStrategy, channelViewModel);

            return InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(
                Resources.Strings.TriggerHeader,
                TierTwoItemIdentifier,
                viewModelAttributeListCreator);
        }

        /// <summary>
        /// Collects the trigger configuration attributes needed for Teststand export.
        /// </summary>
        /// <returns>Collection of attributes.</returns>
        public IEnumerable<IAttributeDisplayInformation> CollectAttributesForTestStandExport()
        {
            // Nothing from the trigger configuration goes into the TestStand export.
            return Enumerable.Empty<IAttributeDisplayInformation>();
        }

        /// <summary>
        /// Performs any operations needed after all attribute configuration has been written.
        /// </summary>
        /// <param name="driverOperations">Used to execute a common driver operation.</param>
        /// <param name="batchedAttributeSetter">The batched attribute setter to add actions to configure the attribute as required.</param>
        /// <param name="sourceIdInfo">Source identification information, used for configuring generation/ acquisition of a single channel in a multi-channel configuration.</param>
        public void Execute(IDriverOperations driverOperations, BatchedAttributeSetter batchedAttributeSetter, SourceIdentificationInformation sourceIdInfo)
        {
            // The trigger is forced only after all other attribute configuration has been written,
            // so it fires against the final settings.
            if (ForceTrigger.CurrentValue == true)
            {
                // Only the start trigger is forced; the source info limits it to one channel in a
                // multi-channel setup.
                driverOperations.ForceTrigger(sourceIdInfo, SoftwareTriggerType.Start);
                // Reset the force trigger flag once the trigger has been forced.
                batchedAttributeSetter.AddSetter(false, ForceTrigger, true);
            }
        }

        /// <summary>
        /// Writes the changed trigger attributes in the order Query reads them, the trigger type
        /// first. Force trigger is not a driver setting; Execute acts on it.
        /// </summary>
        public void Configure(IDriverOperations driverOperations, IChannelParameters channelParameters, IEnumerable<IAttribute> changedAttributes)
        {
            var triggerAttributes = new IDriverAttribute[]
            {
                StartTriggerType,
                StartTriggerDigitalEdgeSource,
                StartTriggerDigitalEdgeEdge,
                StartTriggerExportOutputTerminal
            };
            foreach (var attribute in triggerAttributes.Where(changedAttributes.Contains))
            {
                attribute.Configure(driverOperations, channelParameters);
            }
        }

        /// <summary>
        /// Queries a channel's trigger configuration.
        /// </summary>
        /// <param name="driverOperations">Used to execute a common driver operation.</param>
        /// <param name="channelParameters">Channel generation or acquisition configuration.</param>
        /// <param name="attributeSetter">Sets attributes in a batch, can be used instead of query to improve configuration efficiency.</param>
        /// <param name="queryDesired">Whether or not you want to query the attribute immediately.</param>
        /// <param name="logDebugControlConfiguration">Whether or not the debug control configuration should be logged.</param>
        public void Query(IDriverOperations driverOperations, IChannelParameters channelParameters, BatchedAttributeSetter attributeSetter, bool queryDesired, bool logDebugControlConfiguration)
        {
            // Trigger type is queried first because its value decides whether the edge source and
            // edge are queried at all.
            StartTriggerType.Query(driverOperations, channelParameters, queryDesired);

            // update ui for "digital edge" selection
            if (StartTriggerType.CurrentValue == RFSigGen.StartTriggerType.DigitalEdge)
            {
                StartTriggerDigitalEdgeSource.MarkAvailable();
                // The source list is refreshed before the query so that the value read back falls
                // inside the supported list.
                UpdateStartTriggerDigitalEdgeSourceAttribute();
                StartTriggerDigitalEdgeSource.Query(driverOperations, channelParameters, queryDesired);
                StartTriggerDigitalEdgeEdge.Query(driverOperations, channelParameters, queryDesired);
            }
            else
            {
                // Edge is not marked unavailable here; only the source attribute follows the
                // trigger type's availability.
                StartTriggerDigitalEdgeSource.MarkNotAvailable();
            }

            // The export terminal is queried whatever the trigger type is.
            StartTriggerExportOutputTerminal.Query(driverOperations, channelParameters, queryDesired);
        }

        /// <summary>
        /// Resets all UI only attributes in the configuration.
        /// </summary>
        public void ResetUIOnlyAttributes()
        {
        }

        /// <summary>
        /// Attempts to update the Rfsg_Trigger_DigitalEdgeSource attribute to list the active device's trigger sources first.
        /// </summary>
        /// <param name="oldDeviceName">The old device name.</param>
        /// <param name="newDeviceName">The new device name.</param>
        public void UpdateTriggerSourcesForRenamedDevice(string oldDeviceName, string newDeviceName)
        {
            TriggerConfigurationUtilities.TryUpdateTriggerSourceAttributeForRenamedDevice(StartTriggerDigitalEdgeSource, oldDeviceName, newDeviceName);
        }

        /// <summary>
        /// Creates a delegate to create view model attribute lists for tier two.
        /// </summary>
        /// <param name="updateStrategy">The attribute update strategy.</param>
        /// <param name="channelViewModel">The channel view model, in the context of which view models are being created.</param>
        /// <returns>A ViewModelAttributeListCreatorDelegate.</returns>
        private ViewModelAttributeListCreatorDelegate CreateTierTwoViewModelAttributeListCreatorDelegate(IAttributeUpdateStrategy updateStrategy,
            ChannelViewModel channelViewModel)
        {
            return () =>
            {
                // A fresh builder is made on each call, so the list always reflects the current
                // trigger type.
                TierTwoViewModelAttributeBuilder tierTwoBuilder =
                    new TierTwoViewModelAttributeBuilder(updateStrategy);

                using (tierTwoBuilder.AddGroup(Resources.Strings.TriggerHeader))
                {
                    tierTwoBuilder.AddItem(StartTriggerType.CreateViewModelAttribute(
                        tierTwoBuilder.AttributeUpdater, tierTwoBuilder.Parent));

                    // Edge source and edge appear only for a digital edge trigger, matching the
                    // availability set in Query.
                    if (StartTriggerType.CurrentValue == RFSigGen.StartTriggerType.DigitalEdge)
                    {
                        tierTwoBuilder.AddItem(StartTriggerDigitalEdgeSource.CreateViewModelAttribute(
                                tierTwoBuilder.AttributeUpdater, tierTwoBuilder.Parent));

                        tierTwoBuilder.AddItem(StartTriggerDigitalEdgeEdge.CreateViewModelAttribute(
                                tierTwoBuilder.AttributeUpdater, tierTwoBuilder.Parent));
                    }

                    tierTwoBuilder.AddItem(StartTriggerExportOutputTerminal.CreateViewModelAttribute(
                        tierTwoBuilder.AttributeUpdater, tierTwoBuilder.Parent));

                    // The force trigger button is always added and sized to its content.
                    tierTwoBuilder.AddCustomItem(new CustomVisualFactory(() =>
                        channelViewModel.CreateForceTriggerButtonForTierTwo(this)), GridLength.Auto);
                }

                return tierTwoBuilder.ViewModelAttributes;
            };
        }

        #endregion // ITriggerConfiguration implementation

        #region Configuration methods

        /// <summary>
        /// Marks not-supported attributes as unavailable. To add validation, check the settings on this instance against the driver's capabilities and mark unsupported settings as not available.
        /// </summary>
        private void MarkUnsupportedAttributesNotAvailable()
        {
            // Force trigger is left available even when the start trigger is unsupported.
            if (!_triggerCapabilities.StartTriggerSupported)
            {
                StartTriggerType.MarkNotAvailable();
                StartTriggerDigitalEdgeSource.MarkNotAvailable();
                StartTriggerDigitalEdgeEdge.MarkNotAvailable();
                StartTriggerExportOutputTerminal.MarkNotAvailable();
            }
        }

        private IDictionary<string, string> GetSupportedDigitalSourcePairs()
        {
            IDictionary<string, string> triggerSourcePairs = new Dictionary<string, string>();
            // Terminal information may be null, in which case the fixed source list is used.
            var availableSources = _terminalsInformation?.GetAvailableTerminals();
            if (availableSources != null)
            {
                // Each terminal name serves as both value and display text, for example "PFI 0"
                // maps to "PFI 0".
                triggerSourcePairs.AddRange(availableSources.ToDictionary(triggerSourceEnumValue => triggerSourceEnumValue, triggerSourceEnumValue => triggerSourceEnumValue));
            }

            if (triggerSourcePairs.Count == 0)
            {
                // A copy of the fixed list is made so that later updates never change the shared
                // static dictionary.
                triggerSourcePairs = new Dictionary<string, string>(_startTriggerDigitalEdgeSourceEnumValuePairs);
            }

            return triggerSourcePairs;
        }

        private void UpdateStartTriggerDigitalEdgeSourceAttribute()
        {
            IDictionary<string, string> triggerSourcePairs = GetSupportedDigitalSourcePairs();
            IDictionary<string, IEnumValueInformation> triggerSourceInformationPairs = EnumAttribute<string>.ConvertEnumStringPairsToInformationPairs(triggerSourcePairs);

            // If the current source is still offered, only the list changes; otherwise the value
            // is also reset to a default so it never falls outside the list.
            if (triggerSourceInformationPairs.ContainsKey(StartTriggerDigitalEdgeSource.CurrentValue))
            {
                StartTriggerDigitalEdgeSource.UpdateSupportedEnumValueInformationPairs(triggerSourceInformationPairs);
            }
            else
            {
                string defaultTriggerSource = GetDefaultDigitalEdgeTriggerSource(triggerSourcePairs);
                StartTriggerDigitalEdgeSource.UpdateSupportedEnumValueInformationPairsAndValue(triggerSourceInformationPairs, defaultTriggerSource);
            }
        }

        private string GetDefaultDigitalEdgeTriggerSource(IDictionary<string, string> triggerSourcePairs)
        {
            var activeDeviceTriggerSource = string.Empty;
            // With no active device the device-qualified name stays empty and the lookup below
            // falls through to the plain trigger line.
            if (!string.IsNullOrEmpty(_activeDevice))
            {
                // For device "Dev1" this gives "/Dev1/PXI_Trig0".
                activeDeviceTriggerSource = $"{DeviceSpecifier}{_activeDevice}{DeviceSpecifier}{PxiTriggerLine0}";
            }

            // If the device's Trig 0 is available, choose that, otherwise choose the first item, since the driver default is Trig 0.
            if (triggerSourcePairs.ContainsKey(activeDeviceTriggerSource))
            {
                return activeDeviceTriggerSource;
            }
            else if (!triggerSourcePairs.ContainsKey(PxiTriggerLine0))
            {
                // Returns null if the source list is empty.
                return triggerSourcePairs.Keys.FirstOrDefault();
            }

            return PxiTriggerLine0;
        }

        #endregion // Configuration methods

        #region Attribute creation methods

        private IEnumAttribute<StartTriggerType> CreateStartTriggerTypeAttribute()
        {
            // Default is None, so a new configuration waits for no trigger until the user picks
            // one.
            return AttributeFactory.CreateIntegerEnumAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.StoppedAcquisitionWriteRequired,
                new HelpSource(HelpIdentifier.StartTriggerType),
                _startTriggerTypeEnumValuePairs,
                _triggerAttributesInfo.StartTriggerTypeAttributeInfo,
                RFSigGen.StartTriggerType.None,
                Resources.Strings.TriggerType,
                false);
        }

        private IEnumAttribute<string> CreateStartTriggerDigitalEdgeSourceAttribute()
        {          
            // The same pairs feed both the list and the default, so the default is always one of
            // the offered values when the list is non-empty.
            IDictionary<string, string> triggerSourcePairs = GetSupportedDigitalSourcePairs();

            return AttributeFactory.CreateStringEnumAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.StoppedAcquisitionWriteRequired,
                new HelpSource(HelpIdentifier.StartTriggerDigitalEdgeSource),
                triggerSourcePairs,
                _triggerAttributesInfo.StartTriggerDigitalEdgeSourceAttributeInfo,
                GetDefaultDigitalEdgeTriggerSource(triggerSourcePairs),
                Resources.Strings.TriggerSource,
                false);
        }

        private IEnumAttribute<TriggerEdge> CreateStartTriggerDigitalEdgeEdgeAttribute()
        {
            return AttributeFactory.CreateIntegerEnumAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.StoppedAcquisitionWriteRequired,
                new HelpSource(HelpIdentifier.StartTriggerDigitalEdge),
                _triggerEdgeEnumValuePairs,
                _triggerAttributesInfo.StartTriggerDigitalEdgeEdgeAttributeInfo,
                TriggerEdge.Rising,
                Resources.Strings.TriggerEdge,
                false);
        }

        private IEnumAttribute<string> CreateStartTriggerExportOutputTerminalAttribute()
        {
            // "Do not export" is the default and is also a key in the export terminal list.
            return AttributeFactory.CreateStringEnumAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.StoppedAcquisitionWriteRequired,
                new HelpSource(HelpIdentifier.StartTriggerExportedOutputTerminal),
                _startTriggerExportedOutputTerminalEnumValuePairs,
                _triggerAttributesInfo.StartTriggerExportOutputTerminalAttributeInfo,
                "Do not export",
                Resources.Strings.TriggerExportOutputTerminal,
                false);
        }

        private IBooleanAttribute CreateForceTriggerAttribute()
        {
            // Unlike the other attributes, force trigger may be written while generation is
            // running.
            return AttributeFactory.CreateBooleanAttribute(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.StoppedAcquisitionWriteAllowed, new HelpSource(HelpIdentifier.ForceTrigger), false);
        }

        #endregion // Attribute creation methods

        #region Fields
        private static readonly IDictionary<StartTriggerType, string> _startTriggerTypeEnumValuePairs =
            new Dictionary<StartTriggerType, string>
            {
                { RFSigGen.StartTriggerType.None, Resources.Strings.TriggerTypeNone },
                { RFSigGen.StartTriggerType.DigitalEdge, Resources.Strings.TriggerTypeDigitalEdge },
                { RFSigGen.StartTriggerType.Software, Resources.Strings.TriggerTypeSoftware },
            };

        /// <summary>
        /// Fallback source list, used only when the device reports no available terminals.
        /// </summary>
        private static readonly IDictionary<string, string> _startTriggerDigitalEdgeSourceEnumValuePairs =
            new Dictionary<string, string>
            {
                { "PFI 0", "PFI 0" },
                { "PFI 1", "PFI 1" },
                { "PFI 2", "PFI 2" },
                { "PFI 3", "PFI 3" },
                { "PXI_Trig0", "PXI_Trig0" },
                { "PXI_Trig1", "PXI_Trig1" },
                { "PXI_Trig2", "PXI_Trig2" },
                { "PXI_Trig3", "PXI_Trig3" },
                { "PXI_Trig4", "PXI_Trig4" },
                { "PXI_Trig5", "PXI_Trig5" },
                { "PXI_Trig6", "PXI_Trig6" },
                { "PXI_Trig7", "PXI_Trig7" },
                { "PXI Star", "PXI Star" },
                { "PXIe DStar B", "PXIe DStar B" },
                { "TRIG IN", "TRIG IN" },
            };

        private static readonly IDictionary<TriggerEdge, string> _triggerEdgeEnumValuePairs =
            new Dictionary<TriggerEdge, string>
            {
                { TriggerEdge.Rising, InstrumentFramework.Resources.Strings.TriggerEdgeRising },
                { TriggerEdge.Falling, InstrumentFramework.Resources.Strings.TriggerEdgeFalling },
            };

        /// <summary>
        /// Export terminals differ from the source list; a value valid as a source need not be
        /// valid here.
        /// </summary>
        private static readonly IDictionary<string, string> _startTriggerExportedOutputTerminalEnumValuePairs =
            new Dictionary<string, string>
            {
                { "Do not export", InstrumentFramework.Resources.Strings.DoNotExport },
                { "PFI 0", "PFI 0" },
                { "PFI 1", "PFI 1" },
                { "PFI 4", "PFI 4" },
                { "PFI 5", "PFI 5" },
                { "PXI_Trig0", "PXI_Trig0" },
                { "PXI_Trig1", "PXI_Trig1" },
                { "PXI_Trig2", "PXI_Trig2" },
                { "PXI_Trig3", "PXI_Trig3" },
                { "PXI_Trig4", "PXI_Trig4" },
                { "PXI_Trig5", "PXI_Trig5" },
                { "PXI_Trig6", "PXI_Trig6" },
                { "PXIe DStar C", "PXIe DStar C" },
                { "TRIG OUT", "TRIG OUT" },
            };

        private const string TierTwoItemIdentifier = "Rfsg_Trigger";
        private const char DeviceSpecifier = '/';
        /// <summary>
        /// The driver default source, also used to build the device-qualified default.
        /// </summary>
        private const string PxiTriggerLine0 = "PXI_Trig0";
        private readonly ITriggerAttributesInfo _triggerAttributesInfo;
        private readonly ITriggerCapabilities _triggerCapabilities;
        private readonly IEnumerable<IAttribute> _allAttributes;
        private readonly string _activeDevice;
        private readonly ITerminalsInformation _terminalsInformation;
        #endregion
    }
}
