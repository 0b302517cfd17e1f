// Stand-in for the instrument host framework's base instrument (namespace NationalInstruments.InstrumentFramework.Converters):
// it creates the memento and the operations through the plug-in's overrides, adds the default channels in a step
// of its own, runs each update action and then writes what changed (everything after a search), starts again while
// running, writes what changed before it starts, polls and stops. Only the members the RF signal generator plug-in
// calls or overrides, and those the host calls, are here.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using NationalInstruments.Composition;

namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>Another instrument plug-in that may set some of this instrument's attributes.</summary>
    public interface IAttributeSourceManager
    {
    }

    /// <summary>One item of a data capture.</summary>
    public interface IDataItem
    {
        string Value { get; }
    }

    public static class DataCaptureUtilities
    {
        /// <summary>The instrument's exported configuration is captured as one item.</summary>
        public static void CollectInstrumentConfigurationData(IInstrument instrument, IList<IDataItem> dataItems)
            => dataItems.Add(new DataItem(instrument.ExportConfiguration().ToString()));

        private sealed record DataItem(string Value) : IDataItem;
    }

    /// <summary>What TestStand may do with an instrument.</summary>
    public interface ITestStandIntegrationOperations
    {
    }

    /// <summary>TestStand may do nothing with the instrument.</summary>
    public sealed class UnsupportedTestStandIntegrationOperations : ITestStandIntegrationOperations
    {
        public UnsupportedTestStandIntegrationOperations(object memento, IDriverOperations driverOperations, string driverName)
        {
        }
    }

    public abstract class BaseInstrument<TMemento, TDriverOperations, TDeviceCapabilities> : IInstrument, IQueryService
        where TMemento : BaseInstrumentMemento
        where TDriverOperations : IDriverOperations
        where TDeviceCapabilities : IDeviceCapabilities
    {
        private readonly List<IChannelCollectionObserver> _channelCollectionObservers = new();

        protected BaseInstrument(InstrumentConstructorParameters parameters)
        {
            DeviceManager = parameters.DeviceManager;
            DriverFactory = parameters.DriverFactory;
            DeviceListInformation = parameters.DeviceListInformation;
            WorkSequencer = new WorkSequencer();
            Notifications = new InstrumentNotificationCollection();
            PinMapService = new PinMapService();
            Memento = CreateInstrumentMemento(DeviceManager, new ChannelQueueManager(), null);
            InstrumentOperations = CreateInstrumentOperations(DriverFactory, (TDriverOperations)DriverFactory.CreateDriverOperations(), Notifications);
        }

        /// <summary>Told of the attributes each update changed.</summary>
        public event Action<IReadOnlyCollection<IAttribute>> AttributesChanged;

        public TMemento Memento { get; }

        IInstrumentMemento IInstrument.Memento => Memento;

        public IInstrumentOperations<TMemento, TDriverOperations> InstrumentOperations { get; }

        public IInstrumentNotificationCollection Notifications { get; }

        public IPinMapService PinMapService { get; }

        public bool IsRunning { get; private set; }

        public bool CanStartInstrument => !IsRunning;

        public bool CanStopInstrument => IsRunning;

        public abstract bool SupportsMultipleChannels { get; }

        public abstract bool ShowTargetSelector { get; }

        public abstract ViewType SupportedViewTypes { get; }

        public abstract bool SupportsSavingRunState { get; }

        public abstract StartupBehavior StartupBehavior { get; }

        public abstract UpdateBehavior HardwareChangeUpdateBehavior { get; }

        public abstract bool SupportsExportConfigurationFile { get; }

        public abstract bool SupportsSelfCalibrationInMax { get; }

        protected abstract int DefaultNumberOfChannelsToAdd { get; }

        protected IDeviceManager DeviceManager { get; }

        protected IDriverFactory DriverFactory { get; }

        protected DeviceListInformation DeviceListInformation { get; }

        protected IWorkSequencer WorkSequencer { get; }

        /// <summary>No error is left unhandled.</summary>
        protected bool InRecoverableState => !Notifications.Notifications.ContainsKey(NotificationIdentifiers.InstrumentError);

        /// <summary>Adds the default channels on the preferred device and writes their settings.</summary>
        public void AddDefaultChannels()
        {
            var device = GetPreferredDevices(DeviceManager).First();
            var channels = Memento.AddChannels(device, DefaultNumberOfChannelsToAdd).ToList();
            foreach (var observer in _channelCollectionObservers.ToList())
            {
                observer.OnAddChannels(Memento, channels);
            }

            UpdateHardwareWithAction(new UpdateAction(() => { }, HardwareChangeUpdateBehavior));
        }

        /// <summary>Runs the action, then writes what changed, starts again while running (the operations decide whether to initiate) and queries the result.</summary>
        public void UpdateHardwareWithAction(UpdateAction updateAction)
            => Run(() =>
            {
                updateAction.HardwareUpdateAction();
                WriteConfiguration(updateAction.UpdateBehavior);
                if (IsRunning)
                {
                    InstrumentOperations.Start(Memento);
                }

                InstrumentOperations.QueryConfiguration(Memento);
                OnAttributesUpdated();
            });

        public void StartInstrument()
        {
            if (!CanStartInstrument)
            {
                return;
            }

            Run(() =>
            {
                // What changed, such as the run button's content, is written before the start, as an update writes it.
                WriteConfiguration(UpdateBehavior.None);
                InstrumentOperations.Start(Memento);
                IsRunning = true;
                OnAttributesUpdated();
            });
        }

        /// <summary>Executes once and stops when the operations ask for it.</summary>
        public void Poll()
        {
            if (!IsRunning)
            {
                return;
            }

            Run(() =>
            {
                (InstrumentOperations as ITriggeredInstrumentOperations<TMemento, TDriverOperations>)?.Execute(Memento);
                OnAttributesUpdated();
                if (CreateRunModeInformation().ShouldStop)
                {
                    StopInstrument();
                }
            });
        }

        public void StopInstrument()
        {
            if (CanStopInstrument)
            {
                StopInstrumentUnconditionally();
            }
        }

        public void StopInstrumentUnconditionally()
            => Run(() =>
            {
                (InstrumentOperations as ITriggeredInstrumentOperations<TMemento, TDriverOperations>)?.Cancel();
                InstrumentOperations.Stop(Memento);
                IsRunning = false;
                OnAttributesUpdated();
            });

        /// <summary>A running instrument stops without stopping the hardware, and starts again when the operations ask for it.</summary>
        public void ChangeMonitorMode(MonitorMode monitorMode)
            => Run(() =>
            {
                InstrumentOperations.StoppingFromMonitorModeChange = true;
                try
                {
                    StopInstrument();
                }
                finally
                {
                    InstrumentOperations.StoppingFromMonitorModeChange = false;
                }

                Memento.MonitorMode.CurrentValue = monitorMode;
                InstrumentOperations.ChangeMonitorMode(Memento, new UpdateInformation(UpdateBehavior.None, Memento.AllAttributes.Where(attribute => attribute.Changed)));
                OnAttributesUpdated();
                if (InstrumentOperations.ShouldStartAfterMonitorModeChange(Memento))
                {
                    StartInstrument();
                }
            });

        public virtual void StopAllOutputs() => StopInstrument();

        public virtual void OnRenameDevice(IDeviceManager deviceManager, IDeviceInformation renamedDeviceInformation, string oldName, string newName)
        {
            foreach (var channel in Memento.Channels.OfType<IHardwareChannel>())
            {
                channel.OnRenameDevice(deviceManager, renamedDeviceInformation, oldName, newName);
            }
        }

        /// <summary>The channels of the old device move to the new one.</summary>
        public virtual void OnRelinkDevice(string oldDeviceName, string newDeviceName)
        {
            var relinked = Memento.Channels.OfType<IHardwareChannel>().Where(channel => channel.DeviceIdInfo.Name == oldDeviceName).ToList();
            var newDevice = DeviceManager.GetDeviceInformation(new DeviceIdentifier(newDeviceName));
            foreach (var channel in relinked)
            {
                channel.OnRenameDevice(DeviceManager, newDevice, oldDeviceName, newDeviceName);
            }

            Memento.OnChannelsRelinked(relinked, new DeviceListInformation(new[] { new DeviceIdentifier(newDeviceName) }), oldDeviceName, newDeviceName);
        }

        /// <summary>An observer registered after channels exist is handed them.</summary>
        public void AddChannelCollectionObserver(IChannelCollectionObserver observer)
        {
            _channelCollectionObservers.Add(observer);
            if (Memento.Channels.Any())
            {
                observer.UpdateChannels(Memento, Memento.Channels.ToList());
            }
        }

        public void RemoveChannelCollectionObserver(IChannelCollectionObserver observer) => _channelCollectionObservers.Remove(observer);

        /// <summary>The memento's values under the plug-in's lexicon.</summary>
        public JObject ExportConfiguration()
        {
            var lexicon = CreateConfigurationLexicon();
            var configuration = new JObject { [nameof(lexicon.InstrumentCategory)] = lexicon.InstrumentCategory };
            Memento.ExchangeConfiguration(lexicon, configuration, true);
            return configuration;
        }

        /// <summary>Restores exported values and writes them all.</summary>
        public void ImportConfiguration(JObject configuration)
            => UpdateHardwareWithAction(new UpdateAction(
                () => Memento.ExchangeConfiguration(CreateConfigurationLexicon(), configuration, false),
                UpdateBehavior.SearchAndDownloadAll));

        public abstract IInstrumentViewModel CreateInstrumentViewModel(ICompositionHost host);

        public abstract IEnumerable<IAttributeSourceManager> CreateAttributeSourceManagersForInstruments();

        public abstract void CollectDataForDataCapture(IList<IDataItem> dataItems);

        public abstract void OnNotifyUpdateConfiguration();

        protected virtual void OnPinSiteAwarePreferencesChanged(object sender)
        {
        }

        protected abstract TMemento CreateInstrumentMemento(IDeviceManager deviceManager, IChannelQueueManager channelQueueManager,
                                                            IDriverAttributeFactory driverAttributeFactory);

        protected abstract IInstrumentOperations<TMemento, TDriverOperations> CreateInstrumentOperations(
            IDriverFactory driverFactory, TDriverOperations driverOperations, IInstrumentNotificationCollection notificationCollection);

        protected abstract ITestStandIntegrationOperations CreateTestStandIntegrationOperations(TMemento memento, TDriverOperations driverOperations);

        protected abstract IRunModeInformation CreateRunModeInformation();

        protected abstract IConfigurationLexicon CreateConfigurationLexicon();

        protected abstract bool TryGetCustomInstrumentErrorStrategy(Exception e, out IInstrumentErrorStrategy errorStrategy);

        protected abstract string GetDefaultFunctionForDevice(TDeviceCapabilities deviceCapabilities);

        protected abstract IDeviceInformation GetDefaultDevice(IDeviceManager deviceManager);

        protected abstract IEnumerable<IDeviceInformation> GetPreferredDevices(IDeviceManager deviceManager);

        protected abstract IExceptionTranslator GetCustomExceptionTranslator();

        /// <summary>Writes the attributes that changed, or every attribute when the update asks for a search or a full download.</summary>
        private void WriteConfiguration(UpdateBehavior updateBehavior)
        {
            var writeAll = (updateBehavior & (UpdateBehavior.SearchRequired | UpdateBehavior.SearchAndDownloadAll)) != 0;
            var attributes = Memento.AllAttributes.Where(attribute => writeAll || attribute.Changed).ToList();
            InstrumentOperations.UpdateInstrumentConfiguration(Memento, new UpdateInformation(updateBehavior, attributes));
        }

        /// <summary>The view is told of every attribute the step changed, which then counts as applied.</summary>
        private void OnAttributesUpdated()
        {
            var changed = Memento.AllAttributes.Where(attribute => attribute.Changed).ToList();
            AttributesChanged?.Invoke(changed);
            foreach (var attribute in changed)
            {
                attribute.MarkClean();
            }
        }

        /// <summary>An error goes to the plug-in's error strategy; one it does not handle is shown as a notification.</summary>
        private void Run(Action work)
        {
            try
            {
                WorkSequencer.Run(work);
            }
            catch (Exception e)
            {
                if (!(TryGetCustomInstrumentErrorStrategy(e, out var errorStrategy) && errorStrategy.HandleInstrumentWithError(this, new AggregateException(e))))
                {
                    Notifications.Add(NotificationIdentifiers.InstrumentError, e.Message);
                }
            }
        }
    }
}
