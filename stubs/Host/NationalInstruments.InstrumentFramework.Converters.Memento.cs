// Stand-in for the instrument host framework's memento and hardware channels
// (namespace NationalInstruments.InstrumentFramework.Converters): the services the instrument offers them and the
// pin map (none is loaded), the channel queue and display settings, saving and restoring a configuration through a
// lexicon, the memento base class, the hardware channel base class with its constructor parameters and driver
// source, and the RF port configuration. Only the members the RF signal generator plug-in calls, overrides or
// passes on.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using NationalInstruments.InstrumentFramework.Debug;

namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>Services the instrument offers its memento and channels.</summary>
    public interface IQueryService
    {
        IPinMapService PinMapService { get; }
    }

    /// <summary>Pin maps assign channels to the pins of a device under test.</summary>
    public interface IPinMapService
    {
        bool IsActive { get; }
    }

    /// <summary>No pin map is loaded.</summary>
    public sealed class PinMapService : IPinMapService
    {
        public bool IsActive => false;
    }

    /// <summary>A connection of a pin map.</summary>
    public interface IConnection
    {
    }

    /// <summary>The site of a pin map a channel belongs to.</summary>
    public sealed class PinSiteConfiguration
    {
        public PinSiteConfiguration(IChannel channel, IPinMapService pinMapService, int chosenSite)
        {
        }

        public PinSiteConfiguration Duplicate() => (PinSiteConfiguration)MemberwiseClone();
    }

    public interface IStandardPinSiteAwareHardwareChannelAttributes
    {
    }

    /// <summary>Queues channel additions and removals of a memento.</summary>
    public interface IChannelQueueManager
    {
    }

    public sealed class ChannelQueueManager : IChannelQueueManager
    {
    }

    /// <summary>How a memento's values are shown; the plug-in has no settings of its own.</summary>
    public sealed class EmptyDisplaySettings
    {
    }

    /// <summary>A memento whose configuration the host saves and restores.</summary>
    public interface IMemento
    {
    }

    /// <summary>A part of a configuration that is saved and restored through a lexicon.</summary>
    public interface IConfigurationExchange
    {
        void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export);
    }

    /// <summary>The keys a configuration is saved under, and how values go in and out.</summary>
    public interface IConfigurationLexicon
    {
        string InstrumentCategory { get; }

        string Channels { get; }

        void ExchangeConfiguration(JContainer container, string key, IAttribute attribute, bool export);

        void ExchangeConfiguration<TChannel>(JContainer container, string key, IList<TChannel> channels, bool export, IChannelQueueManager channelQueueManager)
            where TChannel : IChannel;
    }

    /// <summary>
    /// The instrument's state: its channels and the framework's own attributes (monitor mode, debug
    /// status, connection, server, interaction).
    /// </summary>
    public abstract class BaseInstrumentMemento : IInstrumentMemento, IMemento, IChannelCollection, IDeviceDiscoveryObserver
    {
        private readonly List<IChannel> _channels = new();

        protected BaseInstrumentMemento(string instrumentName, MonitorMode monitorMode, IChannelQueueManager channelQueueManager,
                                        EmptyDisplaySettings displaySettings, DebugConfiguration debugConfiguration,
                                        IDriverAttributeFactory driverAttributeFactory, INameValidator nameValidator,
                                        IQueryService instrumentServices, IDeviceManager deviceManager)
        {
            ChannelQueueManager = channelQueueManager;
            DebugConfiguration = debugConfiguration;
            NameValidator = nameValidator;
            InstrumentServices = instrumentServices;
            MonitorMode = new FrameworkEnumAttribute<MonitorMode>(monitorMode);
            DebugStatus = new FrameworkEnumAttribute<DebugStatus>(Debug.DebugStatus.None);
            ConnectionStatus = new FrameworkEnumAttribute<ConnectionStatus>(Converters.ConnectionStatus.Connected);
            Server = new ValueAttribute<ServerInformation>(new ServerInformation(false));
            IsInteractionEnabled = new BooleanAttribute(AttributeAccessBehavior.AlwaysReadOnly, UpdateBehavior.None, new HelpSource(), true,
                                                        Resources.Strings.True, Resources.Strings.False);
        }

        public IEnumerable<IChannel> Channels => _channels;

        public IEnumAttribute<MonitorMode> MonitorMode { get; }

        public IEnumAttribute<DebugStatus> DebugStatus { get; }

        public IEnumAttribute<ConnectionStatus> ConnectionStatus { get; }

        public ValueAttribute<ServerInformation> Server { get; }

        public IBooleanAttribute IsInteractionEnabled { get; }

        public DebugConfiguration DebugConfiguration { get; }

        public abstract bool CanAddChannel { get; }

        public abstract bool CanRemoveChannel { get; }

        public abstract bool CanEnableDisableChannel { get; }

        public abstract string ChannelType { get; }

        public abstract int PreferredNumberOfChannels { get; }

        protected IChannelQueueManager ChannelQueueManager { get; }

        protected INameValidator NameValidator { get; }

        protected IQueryService InstrumentServices { get; }

        /// <summary>The pin-map site the channels belong to; without a pin map it is site 0.</summary>
        protected int ChosenSite => 0;

        protected IEnumerable<IDeviceDiscoveryObserver> HardwareChannels => _channels.OfType<IDeviceDiscoveryObserver>();

        protected abstract string ChannelNameFormat { get; }

        protected abstract string ChannelAliasFormat { get; }

        protected abstract IEnumerable<IDeviceDiscoveryObserver> DeviceDiscoveryObservers { get; }

        protected abstract IDeviceDiscoveryNotificationFilter FilterForDeviceEvents { get; }

        /// <summary>Every attribute of the memento and its channels.</summary>
        public IEnumerable<IAttribute> AllAttributes
            => CollectSynchronizedAttributes()
                .Concat(new IAttribute[] { MonitorMode, DebugStatus, ConnectionStatus, IsInteractionEnabled })
                .Concat(_channels.SelectMany(channel => channel.AllAttributes))
                .Distinct();

        /// <summary>
        /// Adds channels for the sources of a device, named and aliased with the plug-in's formats,
        /// through the plug-in's <see cref="CreateChannel"/>.
        /// </summary>
        public IEnumerable<IChannel> AddChannels(IDeviceInformation device, int count)
        {
            var added = new List<IChannel>();
            var sources = device.DeviceCapabilities.Sources.Take(count).ToList();
            foreach (var source in sources)
            {
                var index = _channels.Count;
                var specification = new ChannelSpecification(source, device.ProductIdentifier, device.DevicePresence);
                var channel = CreateChannel(string.Format(ChannelNameFormat, index), string.Format(ChannelAliasFormat, index), index, this, specification);
                _channels.Add(channel);
                added.Add(channel);
            }

            OnChannelsAdded(added, new DeviceListInformation(new[] { new DeviceIdentifier(device.Name) }));
            UpdateAttributeAccessInternal(true);
            return added;
        }

        public abstract void OnChannelsAdded(IEnumerable<IChannel> channelList, DeviceListInformation deviceListInformation);

        public abstract void OnChannelsRemoved(IEnumerable<IChannel> channelList, DeviceListInformation deviceListInformation);

        public abstract void OnChannelsRelinked(IEnumerable<IChannel> channelList, DeviceListInformation deviceListInformation, string oldDeviceName, string newDeviceName);

        public void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export)
        {
            foreach (var (attribute, index) in CollectSynchronizedAttributes().Select((attribute, index) => (attribute, index)))
            {
                lexicon.ExchangeConfiguration(container, "Memento" + index, attribute, export);
            }

            ExchangeMementoConfiguration(lexicon, container, export);
        }

        /// <summary>A channel's device is present as the device list says.</summary>
        protected void UpdateDevicePresenceForChannels(DeviceListInformation deviceListInformation)
        {
            var present = deviceListInformation.DeviceIdentifiers.Select(device => device.Name).ToHashSet();
            foreach (var channel in _channels.OfType<IHardwareChannel>())
            {
                channel.DevicePresence = present.Contains(channel.DeviceIdInfo.Name) ? DevicePresence.Available : DevicePresence.Missing;
            }
        }

        protected abstract void ExchangeMementoConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export);

        protected abstract IEnumerable<IAttribute> CollectSynchronizedAttributes();

        protected abstract IChannel CreateChannel(string name, string alias, int channelIndex, IChannelCollection channelCollection, IChannelSpecification specification);

        protected abstract void UpdateAttributeAccessInternal(bool initialize);

        private sealed record ChannelSpecification(string Source, string ProductIdentifier, DevicePresence DevicePresence) : IChannelSpecification;
    }

    /// <summary>A channel whose device the memento tracks.</summary>
    public interface IHardwareChannel : IChannel
    {
        new DevicePresence DevicePresence { get; set; }

        void OnRenameDevice(IDeviceManager deviceManager, IDeviceInformation renamedDeviceInformation, string oldName, string newName);
    }

    public sealed class HardwareChannelConstructorParameters<TDeviceCapabilities>
    {
        public HardwareChannelConstructorParameters(string name, string alias, string source, int channelIndex, IChannelCollection channelCollection,
                                                    INameValidator nameValidator, string productIdentifier, DevicePresence devicePresence,
                                                    TDeviceCapabilities deviceCapabilities, IQueryService instrumentServices)
        {
            Name = name;
            Alias = alias;
            Source = source;
            ChannelIndex = channelIndex;
            ChannelCollection = channelCollection;
            NameValidator = nameValidator;
            ProductIdentifier = productIdentifier;
            DevicePresence = devicePresence;
            DeviceCapabilities = deviceCapabilities;
            InstrumentServices = instrumentServices;
        }

        public string Name { get; }

        public string Alias { get; }

        public string Source { get; }

        public int ChannelIndex { get; }

        public IChannelCollection ChannelCollection { get; }

        public INameValidator NameValidator { get; }

        public string ProductIdentifier { get; }

        public DevicePresence DevicePresence { get; }

        public TDeviceCapabilities DeviceCapabilities { get; }

        public IQueryService InstrumentServices { get; }
    }

    /// <summary>The driver source of a channel.</summary>
    public sealed class BaseChannelParameters : IChannelParameters
    {
        public BaseChannelParameters(IChannel channel)
        {
            Source = channel.Source.CurrentValue;
        }

        public string Source { get; }
    }

    /// <summary>Handles what a search of the hardware finds for a channel's source.</summary>
    public sealed class SourceSearchNotificationHandler
    {
    }

    public static class ChannelSourceExtensions
    {
        /// <summary>A source names its device first, as in "PXI1Slot2/0".</summary>
        public static string GetDeviceNameFromChannelSource(this string source)
        {
            var separator = source.IndexOf('/');
            return separator < 0 ? source : source.Substring(0, separator);
        }
    }

    /// <summary>
    /// A channel on one source of a device: its name, alias, plot color and source attributes, and
    /// the configuration the plug-in writes through <see cref="ConfigureChannel"/>.
    /// </summary>
    public abstract class HardwareChannel<TDriverOperations, TDeviceCapabilities> : IHardwareChannel, IDeviceDiscoveryObserver, IStandardPinSiteAwareHardwareChannelAttributes
        where TDriverOperations : IDriverOperations
        where TDeviceCapabilities : IDeviceCapabilities
    {
        protected HardwareChannel(HardwareChannelConstructorParameters<TDeviceCapabilities> parameters)
        {
            Name = CreateStringAttribute(parameters.Name);
            Alias = CreateStringAttribute(parameters.Alias);
            PlotColor = CreateStringAttribute(string.Empty);
            ChannelCollection = parameters.ChannelCollection;
            DeviceCapabilities = parameters.DeviceCapabilities;
            DevicePresence = parameters.DevicePresence;
            DeviceIdInfo = new DeviceIdentifier(parameters.Source.GetDeviceNameFromChannelSource());
            PinMapService = parameters.InstrumentServices.PinMapService;
        }

        protected HardwareChannel(HardwareChannel<TDriverOperations, TDeviceCapabilities> clone, IChannelCollection channelCollection)
        {
            Name = CreateStringAttribute(clone.Name.CurrentValue);
            Alias = CreateStringAttribute(clone.Alias.CurrentValue);
            PlotColor = CreateStringAttribute(clone.PlotColor.CurrentValue);
            ChannelCollection = channelCollection;
            DeviceCapabilities = clone.DeviceCapabilities;
            DevicePresence = clone.DevicePresence;
            DeviceIdInfo = clone.DeviceIdInfo;
            PinMapService = clone.PinMapService;
        }

        public IStringAttribute Name { get; }

        public IStringAttribute Alias { get; }

        public IStringAttribute PlotColor { get; }

        public abstract IEnumAttribute<string> Source { get; protected set; }

        public abstract IEnumAttribute<string> ActiveFunction { get; protected set; }

        public DeviceIdentifier DeviceIdInfo { get; private set; }

        public DevicePresence DevicePresence { get; set; }

        public SourceIdentificationInformation SourceIdInfo => new SourceIdentificationInformation(Source.CurrentValue);

        public IChannelCollection ChannelCollection { get; }

        public PinSiteConfiguration PinSiteConfiguration { get; protected set; }

        public abstract IDeviceDiscoveryNotificationFilter NotificationFilter { get; }

        public IEnumerable<IAttribute> AllAttributes
            => new IAttribute[] { Name, Alias, PlotColor, Source }.Concat(CollectSynchronizedHardwareChannelAttributes()).Where(attribute => attribute != null);

        protected TDeviceCapabilities DeviceCapabilities { get; }

        public IPinMapService PinMapService { get; }

        /// <summary>The sources the other channels of the collection use.</summary>
        protected IEnumerable<string> ActiveSources
            => ChannelCollection.Channels.Where(channel => !ReferenceEquals(channel, this) && channel.Source != null).Select(channel => channel.Source.CurrentValue);

        protected abstract Predicate<string> ShouldConsiderSource { get; }

        protected abstract bool PreventRenamesWhenPidsAreDifferent { get; }

        protected abstract bool AllowAutomaticSourceSwitchWhenSourceUnsupported { get; }

        protected abstract bool UpdateSourceDropDownOnForceRename { get; }

        public abstract IChannel Duplicate(IChannelCollection channelCollection);

        public abstract IEnumerable<IAttribute> GetChannelAttributesCausingLayoutChange();

        public abstract IEnumerable<IAttributeDisplayInformation> CollectAttributesForTestStandExport();

        public abstract bool MatchesPinMapConnection(IConnection connection);

        /// <summary>Writes what changed through the plug-in's <see cref="ConfigureChannel"/>.</summary>
        public void Configure(TDriverOperations driverOperations, IUpdateInformation updateInformation, SessionType preferredSessionType)
            => ConfigureChannel(driverOperations, new SourceSearchNotificationHandler(), updateInformation, preferredSessionType);

        /// <summary>The channel's attributes, then the plug-in's own part of the configuration.</summary>
        public void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export)
        {
            foreach (var (attribute, index) in AllAttributes.Select((attribute, index) => (attribute, index)))
            {
                lexicon.ExchangeConfiguration(container, "Attribute" + index, attribute, export);
            }

            ExchangeHardwareChannelConfiguration(lexicon, container, export);
        }

        /// <summary>The device is renamed; the source follows it.</summary>
        public virtual void OnRenameDevice(IDeviceManager deviceManager, IDeviceInformation renamedDeviceInformation, string oldName, string newName)
        {
            if (DeviceIdInfo.Name != oldName)
            {
                return;
            }

            DeviceIdInfo = new DeviceIdentifier(newName);
            var renamedSource = newName + Source.CurrentValue.Substring(oldName.Length);
            UpdateSourceAttribute(renamedSource);
        }

        protected IEnumAttribute<string> CreateSourceAttribute(string source, UpdateBehavior updateBehavior)
            => new EnumAttribute<string>(AttributeAccessBehavior.MonitorModeReadOnly, updateBehavior, new HelpSource(),
                   EnumAttribute<string>.ConvertEnumStringPairsToInformationPairs(new Dictionary<string, string> { { source, source } }), source, false);

        /// <summary>The source offers the device's sources that this channel may use.</summary>
        protected void UpdateSourceAttribute() => UpdateSourceAttribute(Source.CurrentValue);

        protected virtual void OnPinSiteAwarePreferencesChanged(object sender)
        {
        }

        protected abstract void ConfigureChannel(TDriverOperations driverOperations, SourceSearchNotificationHandler handler,
                                                 IUpdateInformation updateInformation, SessionType preferredSessionType);

        protected abstract IEnumerable<string> GetSupportedSources();

        protected abstract void OnDiscoveredChannelsChanged();

        protected abstract IEnumerable<IAttribute> CollectSynchronizedHardwareChannelAttributes();

        protected abstract void ExchangeHardwareChannelConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export);

        private void UpdateSourceAttribute(string source)
        {
            var sources = GetSupportedSources().Where(candidate => ShouldConsiderSource(candidate)).Append(source).Distinct();
            Source.UpdateSupportedEnumValuePairsAndValue(sources.ToDictionary(candidate => candidate, candidate => candidate), source);
        }

        private static IStringAttribute CreateStringAttribute(string value)
            => new StringAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Manual, new HelpSource(), value);
    }
}

namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>The RF port a channel's source uses.</summary>
    public interface IPortConfiguration
    {
        IEnumAttribute<string> Port { get; }

        /// <summary>The source has more than one port to choose from.</summary>
        bool IsPortConfigurable { get; }

        IPortConfiguration Duplicate();

        IEnumerable<IAttribute> CollectSynchronizedAttributes();

        IEnumerable<IAttribute> GetAttributesCausingLayoutChange();

        IViewModelAttribute CreatePortViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent);

        void Configure(IDriverOperations driverOperations, string source, IEnumerable<IAttribute> changedAttributes);

        void Query(IDriverOperations driverOperations, string source, bool queryDesired);

        void ResetAttributesThatOverrideDriverDefault();
    }

    /// <summary>The port is chosen among those the driver lists for the source.</summary>
    public sealed class PortConfiguration : IPortConfiguration
    {
        public PortConfiguration(IPinMapService pinMapService)
            : this(new EnumAttribute<string>(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.Immediate, new HelpSource("RF.Port"),
                                             new Dictionary<string, IEnumValueInformation>(), string.Empty, false))
        {
        }

        private PortConfiguration(IEnumAttribute<string> port)
        {
            Port = port;
        }

        public IEnumAttribute<string> Port { get; }

        public bool IsPortConfigurable => Port.SupportedEnumValueInformationPairs.Count > 1;

        public IPortConfiguration Duplicate() => new PortConfiguration(Port.Duplicate());

        public IEnumerable<IAttribute> CollectSynchronizedAttributes() => new IAttribute[] { Port };

        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange() => new IAttribute[] { Port };

        public IViewModelAttribute CreatePortViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent)
            => ((Attribute<string>)Port).CreateViewModelAttribute(attributeUpdateStrategy, parent);

        public void Configure(IDriverOperations driverOperations, string source, IEnumerable<IAttribute> changedAttributes)
        {
            if (changedAttributes.Contains(Port))
            {
                ((RF.IDriverOperations)driverOperations).SetPort(source, Port.CurrentValue);
            }
        }

        public void Query(IDriverOperations driverOperations, string source, bool queryDesired)
        {
            var rfDriverOperations = (RF.IDriverOperations)driverOperations;
            Port.UpdateSupportedEnumValuePairsAndValue(
                rfDriverOperations.GetPorts(source).ToDictionary(port => port, port => port),
                rfDriverOperations.GetPort(source, queryDesired));
        }

        /// <summary>The port goes back to the driver's default, the first port.</summary>
        public void ResetAttributesThatOverrideDriverDefault()
            => ((Attribute<string>)Port).ForceCurrentValue(Port.SupportedEnumValueInformationPairs.Keys.FirstOrDefault() ?? string.Empty);
    }
}
