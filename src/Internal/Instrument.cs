/*
 * Single-channel instrument built on BaseInstrument. It fills in the framework's factory hooks for
 * the memento, operations, error strategy, run-mode information and lexicon, and sets the
 * instrument's feature flags. Hardware work is queued through UpdateHardwareWithAction with an
 * update behavior, either from StopAllOutputs, de-embedding loads or preference changes. Device
 * rename and relink run the base handling first and then notify InstrumentOperations. When
 * choosing a device, the preferred device from preferences comes first, then a listed identifier,
 * then the first available device, and finally any device at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments;
using NationalInstruments.Composition;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RF.Deembedding;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal;

internal sealed class Instrument : BaseInstrument<InstrumentMemento, IDriverOperations, IDeviceCapabilities>
{
    public Instrument(InstrumentConstructorParameters parameters) : base(parameters)
    {
    }

    public override bool SupportsMultipleChannels => false;

    public override bool ShowTargetSelector => false;

    public override ViewType SupportedViewTypes => ViewType.Main;

    public override bool SupportsSavingRunState => true;

    public override StartupBehavior StartupBehavior => StartupBehavior.Light;

    public override UpdateBehavior HardwareChangeUpdateBehavior => UpdateBehavior.SearchAndDownloadAll;

    protected override int DefaultNumberOfChannelsToAdd => 1;

    public override bool SupportsExportConfigurationFile => true;

    public override bool SupportsSelfCalibrationInMax => false;

    public override IInstrumentViewModel CreateInstrumentViewModel(ICompositionHost host)
    {
        return new InstrumentViewModel(this, host);
    }

    public override void OnRenameDevice(
        IDeviceManager deviceManager,
        IDeviceInformation renamedDeviceInformation,
        string oldName,
        string newName)
    {
        // The downcast relies on CreateInstrumentOperations having produced the concrete
        // InstrumentOperations type. The base rename runs before the operations object is told
        // about the old and new names.
        var instrumentOperations = (InstrumentOperations)InstrumentOperations;
        base.OnRenameDevice(deviceManager, renamedDeviceInformation, oldName, newName);
        instrumentOperations.OnDeviceRenameOrRelink(oldName, newName);
    }

    public override void OnRelinkDevice(string oldDeviceName, string newDeviceName)
    {
        base.OnRelinkDevice(oldDeviceName, newDeviceName);
        ((InstrumentOperations)InstrumentOperations).OnDeviceRenameOrRelink(oldDeviceName, newDeviceName);
    }

    public override IEnumerable<IAttributeSourceManager> CreateAttributeSourceManagersForInstruments()
    {
        // This instrument doesn't have any attributes that can be configured by multiple instrument plug-ins, so
        // we don't need to register any attribute source manager.
        return Enumerable.Empty<IAttributeSourceManager>();
    }

    /// <summary>
    /// Configuration data is captured only when the instrument is not in monitoring mode; while
    /// monitoring, dataItems is left untouched.
    /// </summary>
    public override void CollectDataForDataCapture(IList<IDataItem> dataItems)
    {
        if (Memento.MonitorMode.CurrentValue != MonitorMode.Monitoring)
        {
            DataCaptureUtilities.CollectInstrumentConfigurationData(this, dataItems);
        }
    }

    public override void OnNotifyUpdateConfiguration()
    {
        // Intentional no-op.
    }

    /// <summary>
    /// The base behavior always runs. Unless the instrument is monitoring, a fast update action is
    /// then queued that sets OutputEnabled to false on every channel in the memento.
    /// </summary>
    public override void StopAllOutputs()
    {
        base.StopAllOutputs();

        // Don't try to stop outputs on local dev in monitoring mode.
        if (Memento.MonitorMode.CurrentValue == MonitorMode.Monitoring)
        {
            return;
        }

        var updateAction = new UpdateAction(
            () =>
            {
                // The explicit Channel type in the foreach casts each memento channel, so any
                // other channel type would throw InvalidCastException inside the action.
                foreach (Channel channel in Memento.Channels)
                {
                    channel.OutputEnabled.CurrentValue = false;
                }
            },
            UpdateBehavior.FastUpdateRequired);

        UpdateHardwareWithAction(updateAction);
    }

    /// <summary>
    /// The steps run in order: clear the UI-only attributes, reset the driver, set the run state to
    /// Run, and start the instrument only if CanStartInstrument allows it.
    /// </summary>
    public void Preset()
    {
        ResetUIOnlyAttributes();
        Reset();

        Memento.RunStopContent.CurrentValue = RunStopContent.Run;
        if (CanStartInstrument)
        {
            StartInstrument();
        }
    }

    public void LoadDeembeddingTableFromFile(DeembeddingParameters deembeddingParameters, string source)
    {
        // The load runs inside a SearchRequired update action, so it goes through the hardware
        // update path instead of being called directly.
        var updateAction = new UpdateAction(
            () => { ((InstrumentOperations)InstrumentOperations).LoadDeembeddingTableFromFile(deembeddingParameters, source); },
            UpdateBehavior.SearchRequired);

        UpdateHardwareWithAction(updateAction);
    }

    protected override void OnPinSiteAwarePreferencesChanged(object sender)
    {
        base.OnPinSiteAwarePreferencesChanged(sender);

        // Don't do anything on local dev.
        if (InRecoverableState)
        {
            // Queue up Search and Download All.
            var updateAction = new UpdateAction(
                () => { },
                UpdateBehavior.SearchRequired);
            UpdateHardwareWithAction(updateAction);
        }
    }

    protected override InstrumentMemento CreateInstrumentMemento(
        IDeviceManager deviceManager,
        IChannelQueueManager channelQueueManager,
        IDriverAttributeFactory driverAttributeFactory)
    {
        // The memento receives at most one preferred device, as chosen by GetPreferredDevices.
        var preferredDevices = GetPreferredDevices(deviceManager);
        return new InstrumentMemento(
            deviceManager,
            preferredDevices,
            channelQueueManager,
            driverAttributeFactory,
            DriverFactory.CreateNameValidator(),
            this,
            DriverFactory.DriverUtility.TerminalsInformation);
    }

    protected override IInstrumentOperations<InstrumentMemento, IDriverOperations>
        CreateInstrumentOperations(
            IDriverFactory driverFactory,
            IDriverOperations driverOperations,
            IInstrumentNotificationCollection notificationCollection)
    {
        // The instrument registers itself as both the connection-status observer and the
        // monitor-mode observer of the new operations.
        return new InstrumentOperations(driverFactory, driverOperations, notificationCollection, WorkSequencer)
        {
            ConnectionStatusChangeObserver = this,
            MonitorModeChangeObserver = this,
        };
    }

    protected override ITestStandIntegrationOperations CreateTestStandIntegrationOperations(
        InstrumentMemento memento,
        IDriverOperations driverOperations)
    {
        return new UnsupportedTestStandIntegrationOperations(
            memento,
            driverOperations,
            DriverFactory.GetDriverName());
    }

    protected override IRunModeInformation CreateRunModeInformation()
    {
        return new RunModeInformation((IRunModeInformationStrategy)InstrumentOperations);
    }

    protected override IConfigurationLexicon CreateConfigurationLexicon()
    {
        return new ConfigurationLexicon();
    }

    /// <summary>
    /// Always returns true, so this strategy is used for every exception. Its instrument translator
    /// comes from GetCustomExceptionTranslator, which returns null.
    /// </summary>
    protected override bool TryGetCustomInstrumentErrorStrategy(Exception e, out IInstrumentErrorStrategy errorStrategy)
    {
        errorStrategy = new InstrumentErrorStrategy(
            DriverFactory.CreateDriverExceptionTranslator(),
            InstrumentOperations.DriverOperations,
            GetCustomExceptionTranslator());
        return true;
    }

    protected override string GetDefaultFunctionForDevice(IDeviceCapabilities deviceCapabilities)
    {
        return string.Empty;
    }

    /// <summary>
    /// If the first entry in DeviceIdentifiers has a non-empty name, the first
    /// DeviceIdentificationInformations entry of the list information is used. Otherwise the first
    /// device the manager reports as Available is chosen, falling back to the manager's first
    /// device. That First call throws InvalidOperationException when the manager has no devices.
    /// </summary>
    protected override IDeviceInformation GetDefaultDevice(IDeviceManager deviceManager)
    {
        if (!string.IsNullOrEmpty(DeviceListInformation.DeviceIdentifiers.FirstOrDefault()?.Name))
        {
            return deviceManager.GetDeviceInformation(DeviceListInformation.DeviceIdentificationInformations.First());
        }

        var preferredDeviceIdentifier = deviceManager.DeviceIdentificationInformations
                .Where(deviceIdInfo =>
                    deviceManager.GetDeviceInformation(deviceIdInfo).DevicePresence == DevicePresence.Available)
                .FirstOrDefault()
            ?? deviceManager.DeviceIdentificationInformations.First();
        return deviceManager.GetDeviceInformation(preferredDeviceIdentifier);
    }

    protected override IEnumerable<IDeviceInformation> GetPreferredDevices(IDeviceManager deviceManager)
    {
        // Only the first preferred device is kept. With no preferences, the single entry is
        // whatever GetDefaultDevice returns.
        var devicesFromPreferences = deviceManager.PreferredDevices;
        return devicesFromPreferences.Any()
            ? new List<IDeviceInformation> { devicesFromPreferences.First() }
            : new List<IDeviceInformation> { GetDefaultDevice(deviceManager) };
    }

    protected override IExceptionTranslator GetCustomExceptionTranslator()
    {
        return null;
    }

    private void Reset()
    {
        InstrumentOperations.DriverOperations.Reset();
    }

    private void ResetUIOnlyAttributes()
    {
        Memento.ResetUIOnlyAttributes();
    }
}
