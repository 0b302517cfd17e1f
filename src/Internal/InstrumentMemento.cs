/*
 * Holds the signal generator's instrument-level state: the run/stop, generation-mode,
 * configuration-complete and bitfile attributes, all built in the constructor from one
 * capabilities object composed from the device manager and device list. CreateChannel hands that
 * same capabilities object and the shared GenerationMode attribute to every Channel it builds, so
 * channels read the mode from the instrument rather than holding their own. Instrument-wide
 * answers such as ShouldInitiate and configuration completeness are formed by asking each Channel
 * and combining the answers with All. The channel set is fixed: add, remove and enable/disable are
 * refused, remove and relink events are ignored, and an add only refreshes device presence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.Debug;
using NationalInstruments.InstrumentFramework.RF.Calibration;
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// Represents the state of the driver.
    /// </summary>
    internal sealed class InstrumentMemento : BaseInstrumentMemento, IInstrumentMemento
    {
        /// <summary>
        /// Returned as ChannelNameFormat, while the localized format from Strings is returned
        /// separately as ChannelAliasFormat.
        /// </summary>
        private const string UnlocalizedChannelNameFormat = "Channel {0}";

        private readonly IDeviceManager _deviceManager;
        private readonly IDeviceCapabilities _deviceCapabilities;
        private readonly DeviceDiscoveryNotificationFilter _notificationFilter;
        private readonly ITerminalsInformation _terminalsInformation;

        /// <summary>
        /// Static choice list shared by all instances and passed to CreateGenerationModeAttribute
        /// as the display text for each mode.
        /// </summary>
        private static readonly IDictionary<GenerationMode, string> _generationModeEnumValuePairs
            = new Dictionary<GenerationMode, string>
            {
                { RFSigGen.GenerationMode.CW, Strings.GenerationModeCW },
                { RFSigGen.GenerationMode.ArbWaveform, Strings.GenerationModeArb },
                { RFSigGen.GenerationMode.Script, Strings.GenerationModeScript },
            };

        public InstrumentMemento(IDeviceManager deviceManager,
            IEnumerable<IDeviceInformation> devices,
            IChannelQueueManager channelQueueManager,
            IDriverAttributeFactory driverAttributeFactory,
            INameValidator nameValidator,
            IQueryService instrumentServices,
            ITerminalsInformation terminalsInformation)
            : base(Constants.InstrumentName, NationalInstruments.InstrumentFramework.Converters.MonitorMode.Simulate,
                channelQueueManager, new EmptyDisplaySettings(), new DebugConfiguration(),
                driverAttributeFactory, nameValidator, instrumentServices, deviceManager)
        {
            _deviceManager = deviceManager;
            // Every channel later built in CreateChannel receives this same object, and
            // BitfileAttribute and GenerationMode below are derived from it, so it has to be
            // assigned before those lines run.
            _deviceCapabilities = new CompositeDeviceCapabilities(deviceManager, devices);

            BitfileAttribute = CreateCustomBitfileAttribute(_deviceCapabilities);

            RunStopContent = CreateRunStopContentAttribute(Internal.RunStopContent.Run);
            IsInstrumentConfigurationComplete = CreateIsInstrumentConfigurationCompleteAttribute();

            // The predicate accepts every discovery event, and
            // GetUpdateBehaviorForDeviceDiscoveryEvent answers FireAndForget for each of them.
            _notificationFilter = new DeviceDiscoveryNotificationFilter(_ => true, GetUpdateBehaviorForDeviceDiscoveryEvent);
            _terminalsInformation = terminalsInformation;
            // The attribute info from the capabilities supplies the integer mapping for the enum;
            // the attribute's default is CW.
            GenerationMode = CreateGenerationModeAttribute(_deviceCapabilities.AllAttributesInfo.RFAttributesInfo.GenerationModeAttributeInfo);
        }

        public IEnumerable<GenerationMode> GenerationModesSupported => _deviceCapabilities.GenerationModesSupported;

        /// <summary>
        /// Gets the SelfCal support for the instrument.
        /// </summary>
        public ISelfCalCapabilities SelfCalCapabilities => _deviceCapabilities.SelfCalCapabilities;

        protected override string ChannelNameFormat => UnlocalizedChannelNameFormat;

        protected override string ChannelAliasFormat => NationalInstruments.InstrumentFramework.RFSigGen.Resources.Strings.ChannelNameFormat;

        protected override IEnumerable<IDeviceDiscoveryObserver> DeviceDiscoveryObservers => HardwareChannels;

        protected override IDeviceDiscoveryNotificationFilter FilterForDeviceEvents => _notificationFilter;

        /// <summary>
        /// True only when every Channel reports complete; with no Channel instances All yields
        /// true, and entries of other types are skipped by OfType.
        /// </summary>
        private bool IsInstrumentConfigurationCompleteForGenerationMode
            => Channels.OfType<Channel>().All(channel => channel.IsInstrumentConfigurationComplete);

        public override void OnChannelsAdded(IEnumerable<IChannel> channelList, DeviceListInformation deviceListInformation)
        {
            // Only device presence is refreshed; the added channels themselves are not examined.
            UpdateDevicePresenceForChannels(deviceListInformation);
        }

        /// <summary>
        /// Recomputes the flag from the channels and throws if it has just turned false outside
        /// monitor mode. Example: the flag was true and one channel becomes incomplete, so
        /// CurrentValue is set to false and Changed is seen; in control mode the exception is
        /// thrown, while in monitor mode the false value is kept without error. The value is
        /// assigned before the throw, so the attribute stays false even when the exception escapes.
        /// </summary>
        public void UpdateIsInstrumentConfigurationCompleteAttribute()
        {
            // The concrete Attribute<bool> view is taken so that Changed can be read after the
            // assignment on the next line.
            var isCompleteAttribute = (Attribute<bool>)IsInstrumentConfigurationComplete;
            IsInstrumentConfigurationComplete.CurrentValue = IsInstrumentConfigurationCompleteForGenerationMode;
            bool isMonitorMode = MonitorMode.CurrentValue.IsMonitorMode(DebugStatus.CurrentValue);
            if (isCompleteAttribute.Changed && !isCompleteAttribute.CurrentValue && !isMonitorMode)
            {
                throw new InstrumentConfigurationIncompleteException();
            }
        }

        public void ResetUIOnlyAttributes()
        {
            foreach (var channel in Channels.OfType<Channel>())
            {
                channel.ResetUIOnlyAttributes();
            }
        }

        /// <summary>
        /// Initiation is allowed only if every channel agrees; an empty channel set yields true.
        /// </summary>
        public bool ShouldInitiate(bool runStopButtonChanged)
        {
            return Channels.OfType<Channel>().All(channel => channel.ShouldInitiate(runStopButtonChanged));
        }

        public IEnumAttribute<string> BitfileAttribute { get; }

        /// <summary>
        /// Together with the next two overrides, this keeps the channel count fixed at what was
        /// created, with PreferredNumberOfChannels of one for a default instrument.
        /// </summary>
        public override bool CanAddChannel => false;

        public override bool CanRemoveChannel => false;

        public override bool CanEnableDisableChannel => false;

        public override void OnChannelsRemoved(IEnumerable<IChannel> channelList, DeviceListInformation deviceListInformation)
        {
            // Do nothing in response to channel removed.
        }

        public override void OnChannelsRelinked(IEnumerable<IChannel> channelList, DeviceListInformation deviceListInformation, string oldDeviceName, string newDeviceName)
        {
            // Do nothing in response to channel relinked.
        }

        public override string ChannelType => NationalInstruments.InstrumentFramework.Resources.Strings.Output;

        /// <summary>
        /// Gets the preferred number of channels to include when creating a default instrument.
        /// </summary>
        public override int PreferredNumberOfChannels => 1;

        /// <summary>
        /// Gets an attribute representing whether the instrument is in RUN or STOP mode.
        /// </summary>
        public IEnumAttribute<RunStopContent> RunStopContent { get; }

        /// <summary>
        /// Gets an attribute representing the generation mode of the instrument.
        /// </summary>
        public IEnumAttribute<GenerationMode> GenerationMode { get; }

        /// <summary>
        /// Gets an attribute representing whether the instrument's configuration is complete.
        /// </summary>
        public IBooleanAttribute IsInstrumentConfigurationComplete { get; }

        /// <summary>
        /// Import and export share one call, with the export flag choosing the direction; the
        /// channel list is copied with ToList, and the Cast throws if any channel is not a Channel.
        /// </summary>
        protected override void ExchangeMementoConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export)
        {
            lexicon.ExchangeConfiguration(
                container,
                lexicon.Channels,
                Channels.Cast<Channel>().ToList(),
                export,
                ChannelQueueManager);
        }

        /// <summary>
        /// Only these two instrument-level attributes are synchronized; GenerationMode and
        /// BitfileAttribute are not included.
        /// </summary>
        protected override IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            var attributeList = new List<IAttribute>
            {
                RunStopContent,
                IsInstrumentConfigurationComplete,
            };

            return attributeList;
        }

        protected override IChannel CreateChannel(
            string name,
            string alias,
            int channelIndex,
            IChannelCollection channelCollection,
            IChannelSpecification specification)
        {
            // Each channel gets the shared capabilities object and the instrument's GenerationMode
            // attribute, so a mode change is seen by all channels at once.
            return new Channel(new HardwareChannelConstructorParameters<IDeviceCapabilities>(
                name,
                alias,
                specification.Source,
                channelIndex,
                channelCollection,
                NameValidator,
                specification.ProductIdentifier,
                specification.DevicePresence,
                _deviceCapabilities,
                InstrumentServices),
                GenerationMode,
                ChosenSite,
                _terminalsInformation);
        }

        /// <summary>
        /// The initialize flag is not consulted; every call refreshes controller-mode access on all
        /// channels.
        /// </summary>
        protected override void UpdateAttributeAccessInternal(bool initialize)
        {
            UpdateInactiveInControllerModeAccessForChannels();
        }

        /// <summary>
        /// The custom bitfile folder name and the device model name, used as a folder prefix, both
        /// come from the composite capabilities.
        /// </summary>
        private static BitfileAttribute CreateCustomBitfileAttribute(IDeviceCapabilities deviceCapabilities)
        {
            var customBitfilesFolderName = deviceCapabilities.CustomBitfilesFolderName;
            var folderPrefix = deviceCapabilities.ModelName;

            return new BitfileAttribute(customBitfilesFolderName, folderPrefix);
        }

        /// <summary>
        /// Run/stop is always read-write and applies immediately, unlike the completeness flag,
        /// which needs a commit.
        /// </summary>
        private static IEnumAttribute<RunStopContent> CreateRunStopContentAttribute(RunStopContent defaultState)
        {
            IDictionary<RunStopContent, string> runStopDictionary = new Dictionary<RunStopContent, string>
            {
                { Internal.RunStopContent.Run, NationalInstruments.InstrumentFramework.Resources.Strings.Run },
                { Internal.RunStopContent.Stop, NationalInstruments.InstrumentFramework.Resources.Strings.Stop },
            };

            return AttributeFactory.CreateEnumAttribute(
                AttributeAccessBehavior.AlwaysReadWrite,
                UpdateBehavior.AlwaysAppliesImmediately,
                new HelpSource(),
                runStopDictionary,
                defaultState);
        }

        /// <summary>
        /// Read-only with a default of true, so a new instrument counts as complete until
        /// UpdateIsInstrumentConfigurationCompleteAttribute recomputes it.
        /// </summary>
        private static IBooleanAttribute CreateIsInstrumentConfigurationCompleteAttribute()
        {
            return AttributeFactory.CreateBooleanAttribute(
                AttributeAccessBehavior.AlwaysReadOnly,
                UpdateBehavior.CommitRequired,
                new HelpSource(HelpIdentifier.IsInstrumentConfigurationComplete),
                true);
        }

        /// <summary>
        /// Read-only in monitor mode, and a change requires a restart; the default is CW.
        /// </summary>
        private static IEnumAttribute<GenerationMode> CreateGenerationModeAttribute(IEnumAttributeInfo<GenerationMode, int> generationModeAttributeInfo)
        {
            return AttributeFactory.CreateIntegerEnumAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.RestartRequired,
                new HelpSource(HelpIdentifier.GenerationMode),
                _generationModeEnumValuePairs,
                generationModeAttributeInfo,
                RFSigGen.GenerationMode.CW,
                label: NationalInstruments.InstrumentFramework.RFSigGen.Resources.Strings.GenerationMode);
        }

        /// <summary>
        /// The devices involved are ignored; every discovery event is handled as FireAndForget.
        /// </summary>
        private UpdateBehavior GetUpdateBehaviorForDeviceDiscoveryEvent(IEnumerable<DeviceIdentifier> devicesInvolvedInDiscoveryEvent)
        {
            return UpdateBehavior.FireAndForget;
        }

        private void UpdateInactiveInControllerModeAccessForChannels()
        {
            // Uses a direct cast, so a non-Channel entry throws InvalidCastException rather than
            // being skipped as OfType does elsewhere in this class.
            foreach (IChannel channel in Channels)
            {
                ((Channel)channel).UpdateInactiveInControllerModeAccess();
            }
        }
    }
}
