// Stand-in for the instrument host framework's instrument interfaces (namespace NationalInstruments.InstrumentFramework):
// the instrument, memento, channel, device and error-strategy interfaces, with the device manager, the instrument's
// constructor parameters, update actions, the batched attribute setter, the composite device capabilities and the
// configuration lexicon base class. Only the members the RF signal generator plug-in calls, implements or passes on.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.Debug;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>An instrument the host runs.</summary>
    public interface IInstrument : IAttributeUpdateStrategy
    {
        IInstrumentMemento Memento { get; }

        IInstrumentNotificationCollection Notifications { get; }

        bool IsRunning { get; }

        bool CanStartInstrument { get; }

        bool CanStopInstrument { get; }

        /// <summary>Adds the default channels on the preferred device and writes their settings.</summary>
        void AddDefaultChannels();

        void StartInstrument();

        /// <summary>Executes once while running, as the host does at each poll interval.</summary>
        void Poll();

        void StopInstrument();

        void StopInstrumentUnconditionally();

        void AddChannelCollectionObserver(IChannelCollectionObserver observer);

        void RemoveChannelCollectionObserver(IChannelCollectionObserver observer);

        /// <summary>Told of the attributes each update changed.</summary>
        event Action<IReadOnlyCollection<IAttribute>> AttributesChanged;

        JObject ExportConfiguration();
    }

    /// <summary>The state of an instrument.</summary>
    public interface IInstrumentMemento : IChannelCollection
    {
        IEnumAttribute<MonitorMode> MonitorMode { get; }

        IEnumAttribute<DebugStatus> DebugStatus { get; }

        IEnumAttribute<ConnectionStatus> ConnectionStatus { get; }

        ValueAttribute<ServerInformation> Server { get; }
    }

    /// <summary>The channels of an instrument.</summary>
    public interface IChannelCollection
    {
        IEnumerable<IChannel> Channels { get; }
    }

    /// <summary>One channel of an instrument.</summary>
    public interface IChannel
    {
        IStringAttribute Name { get; }

        IEnumAttribute<string> Source { get; }

        DeviceIdentifier DeviceIdInfo { get; }

        DevicePresence DevicePresence { get; }

        IEnumerable<IAttribute> AllAttributes { get; }

        void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export);
    }

    /// <summary>Told of an instrument's channels: those it adds, and those it has when the observer registers.</summary>
    public interface IChannelCollectionObserver
    {
        void OnAddChannels(IChannelCollection channelCollection, IEnumerable<IChannel> channels);

        void UpdateChannels(IChannelCollection channelCollection, IEnumerable<IChannel> channels);
    }

    /// <summary>The devices the host knows.</summary>
    public interface IDeviceManager
    {
        IEnumerable<IDeviceInformation> PreferredDevices { get; }

        IEnumerable<DeviceIdentifier> DeviceIdentificationInformations { get; }

        IDeviceInformation GetDeviceInformation(DeviceIdentifier deviceIdentifier);

        IEnumerable<IDeviceInformation> GetDeviceInfosWithMatchingProductId(string productIdentifier);
    }

    /// <summary>A device the host knows.</summary>
    public interface IDeviceInformation
    {
        string Name { get; }

        string ProductIdentifier { get; }

        DevicePresence DevicePresence { get; }

        IDeviceCapabilities DeviceCapabilities { get; }
    }

    /// <summary>A device and the capabilities the driver reports for it.</summary>
    public sealed class DeviceInformation : IDeviceInformation
    {
        public DeviceInformation(string name, string productIdentifier, IDeviceCapabilities deviceCapabilities, DevicePresence devicePresence = DevicePresence.Available)
        {
            Name = name;
            ProductIdentifier = productIdentifier;
            DeviceCapabilities = deviceCapabilities;
            DevicePresence = devicePresence;
        }

        public string Name { get; }

        public string ProductIdentifier { get; }

        public DevicePresence DevicePresence { get; }

        public IDeviceCapabilities DeviceCapabilities { get; }
    }

    /// <summary>Lists the devices it is given; the first ones are preferred.</summary>
    public sealed class DeviceManager : IDeviceManager
    {
        private readonly List<IDeviceInformation> _devices;

        public DeviceManager(IEnumerable<IDeviceInformation> devices)
        {
            _devices = devices.ToList();
        }

        public IEnumerable<IDeviceInformation> PreferredDevices => _devices.Take(1);

        public IEnumerable<DeviceIdentifier> DeviceIdentificationInformations => _devices.Select(device => new DeviceIdentifier(device.Name));

        public IDeviceInformation GetDeviceInformation(DeviceIdentifier deviceIdentifier)
            => _devices.First(device => device.Name == deviceIdentifier.Name);

        public IEnumerable<IDeviceInformation> GetDeviceInfosWithMatchingProductId(string productIdentifier)
            => _devices.Where(device => device.ProductIdentifier == productIdentifier);
    }

    /// <summary>Terminals of the driver's devices that signals can be routed to.</summary>
    public interface ITerminalsInformation
    {
        IEnumerable<string> GetAvailableTerminals();
    }

    /// <summary>What the host needs to create an instrument.</summary>
    public sealed class InstrumentConstructorParameters
    {
        public InstrumentConstructorParameters(IDeviceManager deviceManager, IDriverFactory driverFactory, DeviceListInformation deviceListInformation = null)
        {
            DeviceManager = deviceManager;
            DriverFactory = driverFactory;
            DeviceListInformation = deviceListInformation ?? new DeviceListInformation(Enumerable.Empty<DeviceIdentifier>());
        }

        public IDeviceManager DeviceManager { get; }

        public IDriverFactory DriverFactory { get; }

        public DeviceListInformation DeviceListInformation { get; }
    }

    /// <summary>Work for the hardware: an action that changes attributes, and how the change reaches the hardware.</summary>
    public sealed class UpdateAction
    {
        public UpdateAction(Action hardwareUpdateAction, UpdateBehavior updateBehavior)
        {
            HardwareUpdateAction = hardwareUpdateAction;
            UpdateBehavior = updateBehavior;
        }

        public Action HardwareUpdateAction { get; }

        public UpdateBehavior UpdateBehavior { get; }
    }

    /// <summary>Collects attribute values and applies them all when disposed.</summary>
    public sealed class BatchedAttributeSetter : IDisposable
    {
        private readonly List<Action> _setters = new();

        public BatchedAttributeSetter(IInstrumentMemento memento)
        {
            Memento = memento;
        }

        public IInstrumentMemento Memento { get; }

        /// <summary>
        /// A forced value is set even when it equals the current one, so it still counts as a change.
        /// storeMemento tells the host to keep the value with the document; this host keeps no document.
        /// </summary>
        public void AddSetter<T>(T value, IAttribute attribute, bool force = false, bool storeMemento = false)
        {
            var target = (Attribute<T>)attribute;
            _setters.Add(force ? () => target.ForceCurrentValue(value) : () => target.CurrentValue = value);
        }

        public void Dispose()
        {
            foreach (var setter in _setters)
            {
                setter();
            }

            _setters.Clear();
        }
    }

    /// <summary>Decides what an instrument does with an error.</summary>
    public interface IInstrumentErrorStrategy
    {
        bool HandleInstrumentWithError(IInstrument instrument, AggregateException error);

        bool UpdateInstrumentErrorHandler(IInstrument instrument);

        void PreviewUpdateInstrumentWithAction(UpdateBehavior updateBehaviorFlags);
    }

    /// <summary>Turns an exception into one the user can read, or returns null when it does not know it.</summary>
    public interface IExceptionTranslator
    {
        Exception Translate(Exception exception);
    }

    /// <summary>The capabilities of every device of a device manager, answered by the plug-in's active device.</summary>
    public abstract class BaseCompositeDeviceCapabilities<TDeviceCapabilities> : IDeviceCapabilities
        where TDeviceCapabilities : IDeviceCapabilities
    {
        private readonly IDeviceManager _deviceManager;

        protected BaseCompositeDeviceCapabilities(IDeviceManager deviceManager)
        {
            _deviceManager = deviceManager;
        }

        public abstract string ProductName { get; }

        /// <summary>The sources of all devices.</summary>
        public IEnumerable<string> Sources
            => _deviceManager.DeviceIdentificationInformations
                .Select(device => _deviceManager.GetDeviceInformation(device).DeviceCapabilities)
                .OfType<TDeviceCapabilities>()
                .SelectMany(capabilities => capabilities.Sources);
    }

    /// <summary>An attribute as a TestStand export shows it.</summary>
    public interface IAttributeDisplayInformation
    {
    }

    /// <summary>The values of a memento and its channels, by key, in a JSON object.</summary>
    public abstract class BaseConfigurationLexicon : IConfigurationLexicon
    {
        public abstract string InstrumentCategory { get; }

        public string Channels => nameof(Channels);

        public void ExchangeConfiguration(JContainer container, string key, IAttribute attribute, bool export)
        {
            var exchange = (IAttributeExchange)attribute;
            var values = (JObject)container;
            if (export)
            {
                values[key] = exchange.ExportValue();
            }
            else if (values.TryGetValue(key, out var value))
            {
                exchange.ImportValue(value);
            }
        }

        /// <summary>Each channel has an object in an array; a restore fills as many channels as the memento has.</summary>
        public void ExchangeConfiguration<TChannel>(JContainer container, string key, IList<TChannel> channels, bool export, IChannelQueueManager channelQueueManager)
            where TChannel : IChannel
        {
            var values = (JObject)container;
            if (export)
            {
                var array = new JArray();
                foreach (var channel in channels)
                {
                    var channelValues = new JObject();
                    channel.ExchangeConfiguration(this, channelValues, true);
                    array.Add(channelValues);
                }

                values[key] = array;
            }
            else if (values.TryGetValue(key, out var array))
            {
                foreach (var (channel, channelValues) in channels.Zip(array.Children<JObject>()))
                {
                    channel.ExchangeConfiguration(this, channelValues, false);
                }
            }
        }
    }
}
