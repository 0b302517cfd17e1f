/*
 * Represents one signal-generator channel that holds and drives the driver for a single hardware
 * source. Its settings are split into sub-configurations: RF, trigger, arb, LO, self-cal and one
 * configuration per generation mode. Configure, Query and Execute pass the driver session through
 * these sub-configurations in a fixed order. Only the configuration chosen by the current
 * GenerationMode value takes part in per-mode work. Generation status is read from the driver and
 * then adjusted for output state and connection before it is shown on the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RF.Calibration;

using Strings = NationalInstruments.InstrumentFramework.RFSigGen.Resources.Strings;
using InstrumentStrings = NationalInstruments.InstrumentFramework.RF.Resources.Strings;
using FrameworkStrings = NationalInstruments.InstrumentFramework.Resources.Strings;
using Newtonsoft.Json.Linq;
using ArbConfiguration = NationalInstruments.InstrumentFramework.RFSigGen.Internal.ArbConfiguration;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// Owns the channel-level attributes and the sub-configurations, and routes driver, panel and
    /// synchronization calls to them.
    /// </summary>
    internal sealed class Channel : HardwareChannel<IDriverOperations, IDeviceCapabilities>, IStandardPinSiteAwareHardwareChannelAttributes
    {
        /// <summary>
        /// Channel-level attributes handled directly here rather than by a sub-configuration. It
        /// holds GenerationStatus and GenerationMode, filled once by GetRFSigGenChannelAttributes
        /// while this field is still null.
        /// </summary>
        private readonly IEnumerable<IAttribute> _allChannelAttributes;

        /// <summary>
        /// Shared unchanged by clones, so every duplicate uses the same filter instance.
        /// </summary>
        private readonly DeviceDiscoveryNotificationFilter _notificationFilter;

        public Channel(HardwareChannelConstructorParameters<IDeviceCapabilities> parameters, IEnumAttribute<GenerationMode> generationMode, int chosenSite, ITerminalsInformation terminalsInformation)
            : base(parameters)
        {
            // Source must be assigned before UpdateSourceAttribute and before TriggerConfiguration
            // is built, because the trigger setup reads the device name from Source.CurrentValue.
            Source = CreateSourceAttribute(parameters.Source, UpdateBehavior.DriverWrite);
            UpdateSourceAttribute();

            // The RF SMUs use colors 1-5, see BasePlot.cs ScalarBasePlot indexes 1-5 are used by the instrument.
            var plotColorIndex = parameters.ChannelIndex + Constants.StartingPlotColorOffset;
            // The channel index is shifted by a fixed offset so channel plot colors do not reuse
            // the indexes held by the instrument.
            PlotColor.CurrentValue = PlotColors.GetPlotColorStringForIndex(plotColorIndex);
            // DisplayColor takes its initial value from the plot color chosen just above. With a
            // manual update behavior it starts equal to PlotColor.
            DisplayColor = AttributeFactory.CreateStringAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.Manual,
                new HelpSource(),
                PlotColor.CurrentValue);

            // GenerationStatus starts as Unknown and is always read-only; only
            // UpdatePanelGenerationStatus and Query write it, through forced setters.
            GenerationStatus = CreateGenerationStatusAttribute();

            // Pin/site state is tied to this channel, then brought up to date right away with the
            // same call OnDiscoveredChannelsChanged makes later.
            PinSiteConfiguration = new PinSiteConfiguration(this, PinMapService, chosenSite);
            OnPinSiteAwarePreferencesChanged(this);

            // The mode attribute comes from the caller. The clone constructor takes it from the
            // owning InstrumentMemento instead, so it belongs to the collection rather than to
            // this channel.
            GenerationMode = generationMode;

            RFConfiguration = new RFConfiguration(
                DeviceCapabilities.AllAttributesInfo.RFAttributesInfo,
                DeviceCapabilities.RFCapabilities,
                DeviceCapabilities.DeembeddingCapabilities,
                PinMapService);

            TriggerConfiguration = new TriggerConfiguration(
                DeviceCapabilities.AllAttributesInfo.TriggerAttributesInfo,
                DeviceCapabilities.TriggerCapabilities,
                terminalsInformation,
                Source.CurrentValue.GetDeviceNameFromChannelSource());

            // Built before the mode dictionary because the ArbWaveform and Script configurations
            // are handed this same instance.
            ArbConfiguration = new ArbConfiguration(DeviceCapabilities.AllAttributesInfo, DeviceCapabilities.ArbCapabilities);

            // Holds one configuration per supported mode. ActiveGenerationModeConfiguration looks
            // up GenerationMode.CurrentValue here, so a mode value missing from this dictionary
            // would throw KeyNotFoundException on lookup.
            ConfigurationForGenerationMode = new Dictionary<GenerationMode, IGenerationModeConfiguration>
            {
                { NationalInstruments.InstrumentFramework.RFSigGen.GenerationMode.CW, new CWGenModeConfiguration() },
                { NationalInstruments.InstrumentFramework.RFSigGen.GenerationMode.ArbWaveform, new ArbGenModeConfiguration(DeviceCapabilities.AllAttributesInfo, ArbConfiguration) },
                { NationalInstruments.InstrumentFramework.RFSigGen.GenerationMode.Script, new ScriptGenModeConfiguration(ArbConfiguration) }
            };

            LOConfiguration = new LOConfiguration(DeviceCapabilities.AllAttributesInfo.LOAttributesInfo, DeviceCapabilities.LOCapabilities);

            SelfCalConfiguration = new SelfCalConfiguration(DeviceCapabilities.SelfCalCapabilities, UpdateBehavior.ConfigurationOnly);

            // _allChannelAttributes is still null here, so this builds the two-attribute list
            // instead of returning the field.
            _allChannelAttributes = GetRFSigGenChannelAttributes();

            // Accepts every device discovery notification and maps each one to a driver write.
            _notificationFilter = new DeviceDiscoveryNotificationFilter(_ => true, _ => UpdateBehavior.DriverWrite);
        }

        /// <summary>
        /// Copy constructor used by Duplicate. It copies each sub-configuration instead of sharing
        /// it, except the notification filter.
        /// </summary>
        public Channel(Channel clone, IChannelCollection channelCollection)
            : base(clone, channelCollection)
        {
            Source = clone.Source.Duplicate();
            DisplayColor = clone.DisplayColor.Duplicate();
            GenerationStatus = clone.GenerationStatus.Duplicate();
            PinSiteConfiguration = clone.PinSiteConfiguration.Duplicate();
            // The cast throws if the collection is not an InstrumentMemento. The clone shares the
            // collection's mode attribute rather than copying this channel's.
            GenerationMode = ((InstrumentMemento)channelCollection).GenerationMode;
            RFConfiguration = (IRFConfiguration)clone.RFConfiguration.Duplicate();
            TriggerConfiguration = (ITriggerConfiguration)clone.TriggerConfiguration.Duplicate();

            // The arb configuration is duplicated first so each mode configuration copy can be
            // rewired to the new instance. This keeps the Arb and Script modes sharing one
            // ArbConfiguration in the clone, just as in the source.
            ArbConfiguration = clone.ArbConfiguration.Duplicate();
            ConfigurationForGenerationMode = new Dictionary<GenerationMode, IGenerationModeConfiguration>(
                clone.ConfigurationForGenerationMode.ToDictionary(
                    pair => pair.Key,
                    pair => (IGenerationModeConfiguration)pair.Value.Duplicate(ArbConfiguration)));

            LOConfiguration = (ILOConfiguration)clone.LOConfiguration.Duplicate();

            SelfCalConfiguration = clone.SelfCalConfiguration.Duplicate();

            // The list is rebuilt so it points at the clone's own GenerationStatus and
            // GenerationMode, not the source channel's.
            _allChannelAttributes = GetRFSigGenChannelAttributes();

            _notificationFilter = clone._notificationFilter;
        }

        public override InstrumentFramework.IEnumAttribute<string> Source { get; protected set; }

        public override InstrumentFramework.IEnumAttribute<string> ActiveFunction { get; protected set; }

        public IStringAttribute DisplayColor { get; }

        public IEnumAttribute<GenerationStatus> GenerationStatus { get; }

        /// <summary>
        /// Forwards to the RF configuration. UpdatePanelGenerationStatus reads it to mask the
        /// driver status.
        /// </summary>
        public IBooleanAttribute OutputEnabled => RFConfiguration.OutputEnabled;

        public IEnumAttribute<GenerationMode> GenerationMode { get; }

        public IRFConfiguration RFConfiguration { get; }

        public ITriggerConfiguration TriggerConfiguration { get; }

        public IArbConfiguration ArbConfiguration { get; }

        public ILOConfiguration LOConfiguration { get; }

        public ISelfCalConfiguration SelfCalConfiguration { get; }

        /// <summary>
        /// Checks the RF, trigger, active-mode and LO configurations; an inactive mode
        /// configuration never blocks completion.
        /// </summary>
        public bool IsInstrumentConfigurationComplete =>
            RFConfiguration.IsInstrumentConfigurationComplete &&
            TriggerConfiguration.IsInstrumentConfigurationComplete &&
            ActiveGenerationModeConfiguration.IsInstrumentConfigurationComplete &&
            LOConfiguration.IsInstrumentConfigurationComplete;

        /// <summary>
        /// A source is a candidate when no channel is using it, or when it is this channel's own
        /// current source. The null check covers any call made before the constructor assigns
        /// Source.
        /// </summary>
        protected override Predicate<string> ShouldConsiderSource => source => 
            !ActiveSources.Contains(source) ||
            (Source is not null && Source.CurrentValue.Equals(source));

        protected override bool PreventRenamesWhenPidsAreDifferent => true;

        protected override bool AllowAutomaticSourceSwitchWhenSourceUnsupported => true;

        protected override bool UpdateSourceDropDownOnForceRename => false;

        private IDeviceCapabilities DeviceCapabilities => base.DeviceCapabilities;

        /// <summary>
        /// Creates a new BaseChannelParameters on every read, so Query and ConfigureChannel each
        /// build several instances.
        /// </summary>
        private IChannelParameters ChannelParameters => new BaseChannelParameters(this);

        private IDictionary<GenerationMode, IGenerationModeConfiguration> ConfigurationForGenerationMode { get; }

        /// <summary>
        /// Resolved on every access, so a mode change takes effect on the next call without
        /// rebuilding anything.
        /// </summary>
        private IGenerationModeConfiguration ActiveGenerationModeConfiguration =>
            ConfigurationForGenerationMode[GenerationMode.CurrentValue];

        /// <summary>
        /// Runs one generation cycle. The trigger is set up before the active mode, and then the
        /// driver status is read once. That single reading decides whether to stop and what the
        /// panel shows.
        /// </summary>
        public void Execute(IDriverOperations driverOperations, BatchedAttributeSetter batchedAttributeSetter, out bool shouldStopAfterExecute)
        {
            shouldStopAfterExecute = false;
            // A disabled channel does nothing and reports shouldStopAfterExecute as false. The
            // panel status is left as it was, unlike in Query.
            if (!driverOperations.QueryChannelEnabled(Source.CurrentValue))
            {
                return;
            }

            TriggerConfiguration.Execute(driverOperations, batchedAttributeSetter, SourceIdInfo);
            ActiveGenerationModeConfiguration.Execute(driverOperations, batchedAttributeSetter, SourceIdInfo);
            var driverGenerationStatus = QueryDriverGenerationStatus(driverOperations);
            // The stop decision uses the raw driver status, not the status masked for output state
            // and connection.
            shouldStopAfterExecute = ActiveGenerationModeConfiguration.ShouldStop(driverGenerationStatus);
            UpdatePanelGenerationStatus(driverGenerationStatus, batchedAttributeSetter);
        }

        /// <summary>
        /// Reads the current settings back from the driver into the attributes. The channel-level
        /// attributes come first, then each sub-configuration, and generation status last.
        /// </summary>
        public void Query(
            IDriverOperations driverOperations,
            BatchedAttributeSetter attributeSetter,
            bool queryDesired,
            bool logDebugControlConfiguration)
        {
            if (!driverOperations.QueryChannelEnabled(Source.CurrentValue))
            {
                // For a disabled channel only the status is forced to Unknown, and no other
                // attribute is queried.
                attributeSetter.AddSetter(NationalInstruments.InstrumentFramework.RFSigGen.GenerationStatus.Unknown, GenerationStatus, force: true);
                return;
            }

            // Only attributes that implement IDriverAttribute are read here, which skips any
            // UI-only entries in the list.
            foreach (var attribute in _allChannelAttributes.OfType<IDriverAttribute>())
            {
                attribute.Query(driverOperations, ChannelParameters, queryDesired);
            }

            if (logDebugControlConfiguration)
            {
                RfsgCeipLogger.LogRfsgDebugControlGenerationMode(GenerationMode.CurrentValue);
            }

            RFConfiguration.Query(driverOperations, ChannelParameters, attributeSetter, queryDesired, logDebugControlConfiguration);
            TriggerConfiguration.Query(driverOperations, ChannelParameters, attributeSetter, queryDesired, logDebugControlConfiguration);
            ActiveGenerationModeConfiguration.Query(driverOperations, ChannelParameters, attributeSetter, queryDesired, logDebugControlConfiguration);
            LOConfiguration.Query(driverOperations, ChannelParameters, attributeSetter, queryDesired, logDebugControlConfiguration);
            QueryGenerationStatusAttribute(driverOperations, attributeSetter);
        }

        /// <summary>
        /// Gathers every generation mode's layout attributes, not only the active mode's, plus
        /// Source, Alias and the shared sub-configurations.
        /// </summary>
        public override IEnumerable<IAttribute> GetChannelAttributesCausingLayoutChange()
        {
            var attributesCausingLayoutChange = new List<IAttribute>();
            attributesCausingLayoutChange.AddRange(ConfigurationForGenerationMode.Values.SelectMany(configuration => configuration.GetAttributesCausingLayoutChange()));
            attributesCausingLayoutChange.Add(Source);
            attributesCausingLayoutChange.Add(Alias);
            attributesCausingLayoutChange.AddRange(RFConfiguration.GetAttributesCausingLayoutChange());
            attributesCausingLayoutChange.AddRange(TriggerConfiguration.GetAttributesCausingLayoutChange());
            attributesCausingLayoutChange.AddRange(ArbConfiguration.GetAttributesCausingLayoutChange());
            attributesCausingLayoutChange.AddRange(LOConfiguration.GetAttributesCausingLayoutChange());

            return attributesCausingLayoutChange;
        }

        public override IChannel Duplicate(IChannelCollection channelCollection)
            => new Channel(this, channelCollection);

        /// <summary>
        /// Always reports no match, so pin map connections never bind directly to this channel.
        /// </summary>
        public override bool MatchesPinMapConnection(IConnection connection)
            => false;

        // This is for the non-scrollable panels.  We don't use them at all.
        public void CreateNonScrollableSettingsPanelViewModelAttributes(ISettingsPanelViewModelAttributeBuilder builder)
        {
        }

        /// <summary>
        /// Adds tier-one settings for RF, trigger, the active mode only, and LO, in that order.
        /// </summary>
        public void CreateSettingsPanelViewModelAttributes(
            ISettingsPanelViewModelAttributeBuilder builder,
            IChannelViewModel channelViewModel)
        {
            RFConfiguration.AddTierOneSettingsPanelViewModelAttributes(builder, channelViewModel);
            TriggerConfiguration.AddTierOneSettingsPanelViewModelAttributes(builder, channelViewModel);
            ActiveGenerationModeConfiguration.AddTierOneSettingsPanelViewModelAttributes(builder, channelViewModel);
            LOConfiguration.AddTierOneSettingsPanelViewModelAttributes(builder, channelViewModel);
        }

        /// <summary>
        /// Builds the tier-two groups. The settings group always starts with RF, and includes LO
        /// and trigger only when the device supports them, followed by the active mode's items. A
        /// second group keyed "De-embedding Settings" is added only when de-embedding is supported.
        /// </summary>
        public IReadOnlyDictionary<string, InstrumentPanelsTierTwoHostInformation> CreateTierTwoListItemForChannel(
            string displayName,
            InstrumentViewModel instrumentViewModel)
        {
            var channelViewModel = instrumentViewModel.ChannelViewModelManager.GetChannelViewModelForChannel(this);
            var rfSettingsListItems = new List<IInstrumentPanelsTierTwoListItem> { RFConfiguration.BuildTierTwoSettings(instrumentViewModel.Instrument, channelViewModel) };
            if (DeviceCapabilities.LOCapabilities.LOConfigurationSupported)
            {
                rfSettingsListItems.Add(LOConfiguration.BuildTierTwoSettings(instrumentViewModel.Instrument, channelViewModel));
            }

            if (DeviceCapabilities.TriggerCapabilities.StartTriggerSupported)
            {
                rfSettingsListItems.Add(TriggerConfiguration.BuildTierTwoSettings(instrumentViewModel.Instrument, channelViewModel));
            }

            rfSettingsListItems.AddRange(ActiveGenerationModeConfiguration.BuildTierTwoSettings(instrumentViewModel.Instrument, channelViewModel));

            var tierTwoItemsForGrouping = new Dictionary<string, InstrumentPanelsTierTwoHostInformation>
            {
                {
                    Constants.InstrumentSettingsTierTwoWindowIdentifier,
                    new InstrumentPanelsTierTwoHostInformation(rfSettingsListItems, InstrumentPanelsTierTwoMode.Accordion, displayName)
                }
            };

            if (DeviceCapabilities.DeembeddingCapabilities.DeembeddingSupported)
            {
                var deembeddedTierTwoItems = new List<IInstrumentPanelsTierTwoListItem>
                {
                    RFConfiguration.CollectDeembeddingTierTwoInformation(channelViewModel.DeembeddingConfigurationViewModel)
                };
                tierTwoItemsForGrouping.Add(
                    "De-embedding Settings",
                    new InstrumentPanelsTierTwoHostInformation(deembeddedTierTwoItems, false, InstrumentPanelsTierTwoMode.Accordion, InstrumentStrings.DeembeddingWindowTitle));
            }

            return tierTwoItemsForGrouping;
        }

        /// <summary>
        /// Exports a single entry, the channel alias with the source name as its value.
        /// </summary>
        public override IEnumerable<IAttributeDisplayInformation> CollectAttributesForTestStandExport()
        {
            return new List<IAttributeDisplayInformation>
            {
                AttributeDisplayInformationFactory.CreateChannelAttributeDisplayInformation(Alias.CurrentValue, FrameworkStrings.Name, Source.CurrentValueAsString)
            };
        }

        /// <inheritdoc />
        public void ResetUIOnlyAttributes()
        {
            RFConfiguration.ResetUIOnlyAttributes();
            TriggerConfiguration.ResetUIOnlyAttributes();
            ArbConfiguration.ResetUIOnlyAttributes();
            // Every mode configuration is reset, not only the active one, so no inactive mode
            // keeps stale UI-only values.
            ConfigurationForGenerationMode.Values.ForEach(generationModeConfiguration => generationModeConfiguration.ResetUIOnlyAttributes());
            LOConfiguration.ResetUIOnlyAttributes();
        }

        /// <summary>
        /// The decision is left wholly to the active mode configuration.
        /// </summary>
        public bool ShouldInitiate(bool runStopButtonChanged)
        {
            return ActiveGenerationModeConfiguration.ShouldInitiate(runStopButtonChanged);
        }

        public void UpdateInactiveInControllerModeAccess()
        {
            ActiveGenerationModeConfiguration.UpdateInactiveInControllerModeAccess();
        }

        public override IDeviceDiscoveryNotificationFilter NotificationFilter => _notificationFilter;

        /// <summary>
        /// Trigger source names that refer to the old device name are updated before the base class
        /// handles the rename.
        /// </summary>
        public override void OnRenameDevice(
            IDeviceManager deviceManager,
            IDeviceInformation renamedDeviceInformation,
            string oldName,
            string newName)
        {
            TriggerConfiguration.UpdateTriggerSourcesForRenamedDevice(oldName, newName);
            base.OnRenameDevice(deviceManager, renamedDeviceInformation, oldName, newName);
        }

        protected override void ConfigureChannel(
            IDriverOperations driverOperations,
            SourceSearchNotificationHandler handler,
            IUpdateInformation updateInformation,
            SessionType preferredSessionType)
        {
            // The session for this source is created first because every Configure call below
            // writes through it.
            driverOperations.CreateSessionForSource(SourceIdInfo, preferredSessionType);

            var changedAttributes = updateInformation.ChangedDriverAttributes;
            // Only attributes in the changed set are written. Channel-level attributes go first,
            // then RF, trigger, active mode, LO and self-cal.
            ConfigureRFSigGenChannelAttributes(driverOperations, ChannelParameters, changedAttributes);
            RFConfiguration.Configure(driverOperations, ChannelParameters, changedAttributes);
            TriggerConfiguration.Configure(driverOperations, ChannelParameters, changedAttributes);
            ActiveGenerationModeConfiguration.Configure(driverOperations, ChannelParameters, changedAttributes);
            LOConfiguration.Configure(driverOperations, ChannelParameters, changedAttributes);
            // Self-cal receives only the source name rather than the full channel parameters.
            SelfCalConfiguration.Configure(driverOperations, ChannelParameters.Source, changedAttributes);
            // Access is refreshed after configuring, so the active mode's controller-mode state
            // matches the settings just written.
            UpdateInactiveInControllerModeAccess();
        }

        protected override IEnumerable<string> GetSupportedSources()
            => DeviceCapabilities.Sources;

        protected override void OnDiscoveredChannelsChanged()
        {
            OnPinSiteAwarePreferencesChanged(this);
        }

        /// <summary>
        /// Lists the attributes kept in sync across synchronized channels, including GenerationMode
        /// and every mode's attributes, not only the active mode's.
        /// </summary>
        protected override IEnumerable<IAttribute> CollectSynchronizedHardwareChannelAttributes()
        {
            var attributesToSync = new List<IAttribute> { GenerationMode };
            attributesToSync.AddRange(ConfigurationForGenerationMode.Values.SelectMany(configuration => configuration.CollectSynchronizedAttributes()));
            attributesToSync.AddRange(GenerationStatus.ToEnumerable());

            attributesToSync.AddRange(RFConfiguration.CollectSynchronizedAttributes());
            attributesToSync.AddRange(TriggerConfiguration.CollectSynchronizedAttributes());
            attributesToSync.AddRange(ArbConfiguration.CollectSynchronizedAttributes());
            attributesToSync.AddRange(LOConfiguration.CollectSynchronizedAttributes());
            attributesToSync.AddRange(SelfCalConfiguration.CollectSynchronizedAttributes());

            return attributesToSync;
        }

        /// <summary>
        /// Only the arb and LO settings are exchanged through this hook. Import and export share
        /// one path, and the export flag chooses the direction.
        /// </summary>
        protected override void ExchangeHardwareChannelConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export)
        {
            ArbConfiguration.ExchangeConfiguration(lexicon, container, export);
            LOConfiguration.ExchangeConfiguration(lexicon, container, export);
        }

        /// <summary>
        /// Static factory for the status attribute. It reads the static status-to-text table below,
        /// which is already initialized before any instance constructor calls this method.
        /// </summary>
        [SuppressMessage(
            "StyleCop.CSharp.OrderingRules",
            "SA1204:StaticElementsMustAppearBeforeInstanceElements",
            Justification = "_generationStatusEnumValuePairs variable is used in the static method below.")]
        private static IEnumAttribute<GenerationStatus> CreateGenerationStatusAttribute()
            => AttributeFactory.CreateEnumAttribute(
                AttributeAccessBehavior.AlwaysReadOnly,
                UpdateBehavior.Manual,
                new HelpSource(HelpIdentifier.GenerationStatus),
                _generationStatusEnumValuePairs,
                NationalInstruments.InstrumentFramework.RFSigGen.GenerationStatus.Unknown);

        private void QueryGenerationStatusAttribute(
            IDriverOperations driverOperations,
            BatchedAttributeSetter attributeSetter)
        {
            var driverGenerationStatus = QueryDriverGenerationStatus(driverOperations);
            UpdatePanelGenerationStatus(driverGenerationStatus, attributeSetter);
        }

        /// <summary>
        /// A thin wrapper so Execute and Query read the status for the same SourceIdInfo.
        /// </summary>
        private GenerationStatus QueryDriverGenerationStatus(IDriverOperations driverOperations)
            => driverOperations.QueryGenerationStatus(SourceIdInfo);

        /// <summary>
        /// Masks the driver status for the panel, and the connection check wins over the output
        /// check. For example, Generating with output off and a connected instrument shows
        /// NotGenerating. If the instrument is disconnected it shows Unknown, whatever the output
        /// state.
        /// </summary>
        private void UpdatePanelGenerationStatus(
            GenerationStatus driverGenerationStatus,
            BatchedAttributeSetter batchedAttributeSetter)
        {
            var panelGenerationStatus = driverGenerationStatus;
            if (!OutputEnabled.CurrentValue)
            {
                panelGenerationStatus = NationalInstruments.InstrumentFramework.RFSigGen.GenerationStatus.NotGenerating;
            }

            // The connection status lives on the owning collection, which is cast to
            // IInstrumentMemento here.
            if (((IInstrumentMemento)ChannelCollection).ConnectionStatus.CurrentValue != ConnectionStatus.Connected)
            {
                panelGenerationStatus = NationalInstruments.InstrumentFramework.RFSigGen.GenerationStatus.Unknown;
            }

            // The write is forced, so the panel refreshes even if the value looks unchanged.
            batchedAttributeSetter.AddSetter(panelGenerationStatus, GenerationStatus, force: true);
        }

        /// <summary>
        /// Returns the stored list once it is set. Otherwise it builds a new list of
        /// GenerationStatus and GenerationMode; this happens only while the constructors are
        /// filling the field.
        /// </summary>
        private IEnumerable<IAttribute> GetRFSigGenChannelAttributes() => _allChannelAttributes ??
            new List<IAttribute> { GenerationStatus, GenerationMode };

        /// <summary>
        /// Writes changed driver attributes to the driver only when they are channel-level
        /// attributes; the sub-configurations handle the rest.
        /// </summary>
        private void ConfigureRFSigGenChannelAttributes(
            IDriverOperations driverOperations,
            IChannelParameters channelParameters,
            IEnumerable<IAttribute> changedAttributes)
        {
            foreach (var changedDriverAttribute in changedAttributes.OfType<IDriverAttribute>())
            {
                if (GetRFSigGenChannelAttributes().Contains(changedDriverAttribute))
                {
                    changedDriverAttribute.Configure(driverOperations, channelParameters);
                }
            }
        }

        /// <summary>
        /// Display text for each of the four GenerationStatus values the status attribute can show.
        /// </summary>
        private static readonly IDictionary<GenerationStatus, string> _generationStatusEnumValuePairs =
            new Dictionary<GenerationStatus, string>
            {
                { NationalInstruments.InstrumentFramework.RFSigGen.GenerationStatus.Generating, NationalInstruments.InstrumentFramework.RFSigGen.Resources.Strings.Generating },
                { NationalInstruments.InstrumentFramework.RFSigGen.GenerationStatus.NotGenerating, NationalInstruments.InstrumentFramework.RFSigGen.Resources.Strings.NotGenerating },
                { NationalInstruments.InstrumentFramework.RFSigGen.GenerationStatus.WaitingForTrigger, NationalInstruments.InstrumentFramework.RFSigGen.Resources.Strings.WaitingForTrigger },
                { NationalInstruments.InstrumentFramework.RFSigGen.GenerationStatus.Unknown, NationalInstruments.InstrumentFramework.RFSigGen.Resources.Strings.GenerationStatusUnknown }
            };
    }
}
