// Stand-in for the instrument host framework's instrument runtime (namespace NationalInstruments.InstrumentFramework.Converters):
// monitor modes and instrument states with the attributes only the framework keeps, devices and device discovery,
// the driver factory interfaces, update information and notifications, and the operations: their interfaces and the
// InstrumentOperations base class, which writes what changed in the session the instrument prefers and starts and
// stops generation. Only the members the RF signal generator plug-in calls, overrides or passes on.
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.Debug;

namespace NationalInstruments.InstrumentFramework.Converters
{
    #region Modes and states

    /// <summary>Whether the instrument controls its device or watches another program control it.</summary>
    public enum MonitorMode
    {
        None,
        Disable,
        Simulate,
        Monitor,
        Monitoring
    }

    public enum ConnectionStatus
    {
        Connected
    }

    public enum DevicePresence
    {
        Available,
        Demonstration,
        Missing
    }

    public static class MonitorModeExtensions
    {
        /// <summary>The instrument watches a session another program controls.</summary>
        public static bool IsMonitorMode(this MonitorMode monitorMode, DebugStatus debugStatus)
            => monitorMode == MonitorMode.Monitor || monitorMode == MonitorMode.Monitoring;

        /// <summary>The instrument has taken control of another program's session.</summary>
        public static bool IsControlMode(this MonitorMode monitorMode, DebugStatus debugStatus)
            => !monitorMode.IsMonitorMode(debugStatus) && debugStatus == DebugStatus.Controlling;

        public static bool IsStandaloneMode(this MonitorMode monitorMode, DebugStatus debugStatus)
            => !monitorMode.IsMonitorMode(debugStatus) && !monitorMode.IsControlMode(debugStatus);

        /// <summary>The instrument waits for another program to open its sessions.</summary>
        public static bool IsWaitingForSessions(this MonitorMode monitorMode, DebugStatus debugStatus)
            => monitorMode == MonitorMode.Monitor && debugStatus == DebugStatus.WaitingForSessions;
    }

    public enum ViewType
    {
        Main
    }

    public enum StartupBehavior
    {
        Light
    }

    /// <summary>Whether the instrument runs on this computer or on another.</summary>
    public sealed class ServerInformation
    {
        public ServerInformation(bool isRemote)
        {
            IsRemote = isRemote;
        }

        public bool IsRemote { get; }
    }

    /// <summary>An attribute of any value type that only the framework keeps.</summary>
    public sealed class ValueAttribute<T> : Attribute<T>
    {
        public ValueAttribute(T value)
            : base(AttributeAccessBehavior.AlwaysReadOnly, UpdateBehavior.None, new HelpSource(), value)
        {
        }
    }

    /// <summary>An enum attribute that only the framework keeps.</summary>
    public sealed class FrameworkEnumAttribute<TEnum> : EnumAttribute<TEnum>
        where TEnum : struct, Enum
    {
        public FrameworkEnumAttribute(TEnum value)
            : base(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Immediate, new HelpSource(),
                   ConvertEnumStringPairsToInformationPairs(Enum.GetValues<TEnum>().Distinct().ToDictionary(v => v, v => v.ToString())), value, false)
        {
        }
    }

    #endregion

    #region Devices

    /// <summary>Names a device.</summary>
    public sealed class DeviceIdentifier
    {
        public DeviceIdentifier(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>The devices a document names.</summary>
    public sealed class DeviceListInformation
    {
        public DeviceListInformation(IEnumerable<DeviceIdentifier> deviceIdentifiers)
        {
            DeviceIdentifiers = deviceIdentifiers.ToList();
        }

        public IEnumerable<DeviceIdentifier> DeviceIdentifiers { get; }

        public IEnumerable<DeviceIdentifier> DeviceIdentificationInformations => DeviceIdentifiers;
    }

    /// <summary>Device discovery events a channel or memento is told of.</summary>
    public interface IDeviceDiscoveryObserver
    {
    }

    /// <summary>Which device discovery events are handled, and how. This host discovers no devices.</summary>
    public interface IDeviceDiscoveryNotificationFilter
    {
    }

    public sealed class DeviceDiscoveryNotificationFilter : IDeviceDiscoveryNotificationFilter
    {
        public DeviceDiscoveryNotificationFilter(Predicate<IEnumerable<DeviceIdentifier>> accepts, Func<IEnumerable<DeviceIdentifier>, UpdateBehavior> updateBehavior)
        {
        }
    }

    /// <summary>What a new channel is created for: its source on a device.</summary>
    public interface IChannelSpecification
    {
        string Source { get; }

        string ProductIdentifier { get; }

        DevicePresence DevicePresence { get; }
    }

    #endregion

    #region Driver

    /// <summary>Makes the driver's objects for an instrument.</summary>
    public interface IDriverFactory
    {
        IDriverUtility DriverUtility { get; }

        IDriverOperations CreateDriverOperations();

        INameValidator CreateNameValidator();

        IExceptionTranslator CreateDriverExceptionTranslator();

        string GetDriverName();
    }

    /// <summary>What the driver knows beyond one session.</summary>
    public interface IDriverUtility
    {
        ITerminalsInformation TerminalsInformation { get; }
    }

    /// <summary>Checks channel names.</summary>
    public interface INameValidator
    {
    }

    /// <summary>Opening and closing the driver's sessions.</summary>
    public interface ISessionOperations
    {
    }

    public static class SessionTypeInformation
    {
        /// <summary>The driver's default session serves every instrument here.</summary>
        public static SessionType GetPreferredSessionTypeForInstrument(IInstrumentMemento memento, IUpdateInformation updateInformation) => default;
    }

    /// <summary>Makes attributes for the driver's attribute ids.</summary>
    public interface IDriverAttributeFactory
    {
    }

    #endregion

    #region Updates and notifications

    /// <summary>What an update changes.</summary>
    public interface IUpdateInformation
    {
        UpdateBehavior UpdateBehavior { get; }

        IEnumerable<IAttribute> ChangedDriverAttributes { get; }
    }

    public sealed class UpdateInformation : IUpdateInformation
    {
        public UpdateInformation(UpdateBehavior updateBehavior, IEnumerable<IAttribute> changedDriverAttributes)
        {
            UpdateBehavior = updateBehavior;
            ChangedDriverAttributes = changedDriverAttributes.ToList();
        }

        public UpdateBehavior UpdateBehavior { get; }

        public IEnumerable<IAttribute> ChangedDriverAttributes { get; }
    }

    /// <summary>Runs work in order.</summary>
    public interface IWorkSequencer
    {
        void Run(Action work);
    }

    /// <summary>Runs each piece of work at once, on the caller's thread.</summary>
    public sealed class WorkSequencer : IWorkSequencer
    {
        public void Run(Action work) => work();
    }

    /// <summary>The notifications an instrument shows, by identifier.</summary>
    public interface IInstrumentNotificationCollection
    {
        IReadOnlyDictionary<string, string> Notifications { get; }

        void Add(string identifier, string message);

        void Remove(string identifier);
    }

    public sealed class InstrumentNotificationCollection : IInstrumentNotificationCollection
    {
        private readonly Dictionary<string, string> _notifications = new();

        public IReadOnlyDictionary<string, string> Notifications => _notifications;

        public void Add(string identifier, string message) => _notifications[identifier] = message;

        public void Remove(string identifier) => _notifications.Remove(identifier);
    }

    public static class NotificationIdentifiers
    {
        public const string ReadOnlyAttributeSetWarning = nameof(ReadOnlyAttributeSetWarning);

        public const string ReadOnlyAfterApplyChangesError = nameof(ReadOnlyAfterApplyChangesError);

        public const string InstrumentError = nameof(InstrumentError);
    }

    public sealed class ValidationResult
    {
        private ValidationResult(bool isValid)
        {
            IsValid = isValid;
        }

        public static ValidationResult Success { get; } = new ValidationResult(true);

        public bool IsValid { get; }
    }

    #endregion

    #region Operations

    public interface IInstrumentOperations<TMemento, TDriverOperations>
    {
        TDriverOperations DriverOperations { get; }

        bool StoppingFromMonitorModeChange { get; set; }

        void QueryConfiguration(TMemento instrumentMemento);

        void UpdateInstrumentConfiguration(TMemento instrumentMemento, IUpdateInformation updateInformation);

        void ChangeMonitorMode(TMemento instrumentMemento, IUpdateInformation updateInformation);

        void Start(TMemento instrumentMemento);

        void Stop(TMemento instrumentMemento);

        bool ShouldStartAfterMonitorModeChange(IInstrumentMemento memento);
    }

    /// <summary>Operations the host runs at a regular interval while the instrument runs.</summary>
    public interface IPollingInstrumentOperations<TMemento, TDriverOperations> : IInstrumentOperations<TMemento, TDriverOperations>
    {
    }

    /// <summary>Operations that execute while the instrument runs and can be cancelled.</summary>
    public interface ITriggeredInstrumentOperations<TMemento, TDriverOperations> : IInstrumentOperations<TMemento, TDriverOperations>
    {
        void Execute(TMemento instrumentMemento);

        void Cancel();
    }

    /// <summary>Tells the host whether a running instrument should stop.</summary>
    public interface IRunModeInformationStrategy
    {
        bool ShouldStop { get; }
    }

    public interface IRunModeInformation
    {
        bool ShouldStop { get; }
    }

    public sealed class RunModeInformation : IRunModeInformation
    {
        private readonly IRunModeInformationStrategy _strategy;

        public RunModeInformation(IRunModeInformationStrategy strategy)
        {
            _strategy = strategy;
        }

        public bool ShouldStop => _strategy.ShouldStop;
    }

    /// <summary>
    /// Writes a memento to the driver, queries it back, and starts and stops generation through the
    /// driver operations.
    /// </summary>
    public abstract class InstrumentOperations<TMemento, TDriverOperations> : IInstrumentOperations<TMemento, TDriverOperations>
        where TMemento : BaseInstrumentMemento
        where TDriverOperations : IDriverOperations
    {
        protected InstrumentOperations(IDriverFactory driverFactory, TDriverOperations driverOperations,
                                       IInstrumentNotificationCollection notificationCollection, IWorkSequencer workSequencer)
        {
            DriverFactory = driverFactory;
            DriverOperations = driverOperations;
            NotificationCollection = notificationCollection;
            WorkSequencer = workSequencer;
        }

        public TDriverOperations DriverOperations { get; }

        public IInstrument ConnectionStatusChangeObserver { get; set; }

        public IInstrument MonitorModeChangeObserver { get; set; }

        /// <summary>Set while the host stops the instrument because the monitor mode changes.</summary>
        public bool StoppingFromMonitorModeChange { get; set; }

        protected IDriverFactory DriverFactory { get; }

        protected IInstrumentNotificationCollection NotificationCollection { get; }

        protected IWorkSequencer WorkSequencer { get; }

        /// <summary>Whether the configuration was written to the driver since the last stop.</summary>
        protected bool Validated { get; private set; }

        protected abstract string DebugControlModeNotSupportedExceptionMessage { get; }

        protected abstract bool SupportsAutoMonitoring { get; }

        public abstract void QueryConfiguration(TMemento instrumentMemento);

        public abstract void UpdateImmediateAttributes(TMemento instrumentMemento, IEnumerable<IAttribute> changedImmediateDriverAttributes);

        /// <summary>Writes what changed, in the session the instrument prefers.</summary>
        public void UpdateInstrumentConfiguration(TMemento instrumentMemento, IUpdateInformation updateInformation)
        {
            PreUpdateInstrumentConfiguration(instrumentMemento, updateInformation);
            if (!DebugControlSupported(instrumentMemento).IsValid)
            {
                throw new InstrumentFrameworkException(DebugControlModeNotSupportedExceptionMessage);
            }

            if (ShouldClearConfiguration(updateInformation))
            {
                ResetInstrumentStatistics(instrumentMemento);
            }

            UpdateInstrumentConfiguration(instrumentMemento, updateInformation,
                SessionTypeInformation.GetPreferredSessionTypeForInstrument(instrumentMemento, updateInformation));
            Validated = true;
        }

        public void ChangeMonitorMode(TMemento instrumentMemento, IUpdateInformation updateInformation)
        {
            Validated = false;
            ChangeInstrumentMonitorMode(instrumentMemento, updateInformation);
        }

        /// <summary>Applies the written settings and starts generating.</summary>
        public virtual void Start(TMemento instrumentMemento) => DriverOperations.Initiate();

        /// <summary>Stops generating; the configuration is written again before the next start.</summary>
        public virtual void Stop(TMemento instrumentMemento)
        {
            DriverOperations.Abort();
            Validated = false;
        }

        public virtual bool ShouldClearConfiguration(IUpdateInformation updateInformation) => DefaultShouldClearConfiguration(updateInformation);

        public virtual bool ShouldStartAfterMonitorModeChange(IInstrumentMemento memento) => false;

        /// <summary>A search of the hardware or a restart starts from a clean configuration.</summary>
        protected bool DefaultShouldClearConfiguration(IUpdateInformation updateInformation)
            => (updateInformation.UpdateBehavior & (UpdateBehavior.SearchRequired | UpdateBehavior.SearchAndDownloadAll | UpdateBehavior.RestartRequired)) != 0;

        protected abstract void PreUpdateInstrumentConfiguration(TMemento instrumentMemento, IUpdateInformation updateInformation);

        protected abstract void UpdateInstrumentConfiguration(TMemento instrumentMemento, IUpdateInformation updateInformation, SessionType preferredSessionType);

        protected abstract void ChangeInstrumentMonitorMode(TMemento instrumentMemento, IUpdateInformation updateInformation);

        protected abstract ValidationResult DebugControlSupported(TMemento instrumentMemento);

        protected abstract void ResetInstrumentStatistics(TMemento instrumentMemento);

        protected abstract ISessionOperations CreateSessionOperations(IDriverFactory driverFactory, TDriverOperations driverOperation);
    }

    #endregion
}
