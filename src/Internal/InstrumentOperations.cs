/*
 * Drives the signal generator's run cycle on top of the framework's InstrumentOperations base.
 * Configuration updates push changes to each Channel, Start and Stop set the run/stop attribute
 * and start or halt hardware, Execute runs each channel on every pass, and QueryConfiguration
 * reads state back into the memento. Three private flags carry state between these calls:
 * _runStopButtonChanged is set by an update that includes the run/stop attribute and is cleared by
 * Start; _shouldStop gathers stop requests and is exposed through
 * IRunModeInformationStrategy.ShouldStop; _logDebugControlConfiguration is raised on entering
 * control mode and cleared after the next channel query. Many paths branch on monitor versus
 * control mode, reading hardware state rather than driving it when monitoring.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.Debug;
using NationalInstruments.InstrumentFramework.RF.Deembedding;
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    internal sealed class InstrumentOperations
        : InstrumentOperations<InstrumentMemento, IDriverOperations>,
            IPollingInstrumentOperations<InstrumentMemento, IDriverOperations>,
            ITriggeredInstrumentOperations<InstrumentMemento, IDriverOperations>,
            IRunModeInformationStrategy
    {
        private bool _runStopButtonChanged;
        /// <summary>
        /// Starts false, so ShouldStop reports false until QueryConfiguration, Stop or a channel's
        /// Execute result sets it.
        /// </summary>
        private bool _shouldStop;
        private bool _logDebugControlConfiguration;

        public InstrumentOperations(
            IDriverFactory driverFactory,
            IDriverOperations driverOperations,
            IInstrumentNotificationCollection notificationCollection,
            IWorkSequencer workSequencer)
            : base(driverFactory, driverOperations, notificationCollection, workSequencer)
        {
        }

        public override void QueryConfiguration(InstrumentMemento instrumentMemento)
        {
            // When validated, current values are read back without desired values, and the
            // completeness recompute that follows may throw
            // InstrumentConfigurationIncompleteException.
            if (Validated)
            {
                QueryChannels(instrumentMemento, queryDesired: false);

                instrumentMemento.UpdateIsInstrumentConfigurationCompleteAttribute();
            }
            else
            {
                // On the unvalidated path the button shows Run, any pending button change is
                // dropped and a stop is requested; desired values are queried only in monitor
                // mode.
                instrumentMemento.RunStopContent.CurrentValue = RunStopContent.Run;
                _runStopButtonChanged = false;
                _shouldStop = true;

                if (instrumentMemento.MonitorMode.CurrentValue.IsMonitorMode(instrumentMemento.DebugStatus.CurrentValue))
                {
                    QueryChannels(instrumentMemento, queryDesired: true);
                }
            }
        }

        public override void UpdateImmediateAttributes(InstrumentMemento instrumentMemento, IEnumerable<IAttribute> changedImmediateDriverAttributes)
        {
        }

        public override void Start(InstrumentMemento instrumentMemento)
        {
            // The button flips to Stop before the initiate check, so it shows Stop even when no
            // channel initiates.
            instrumentMemento.RunStopContent.CurrentValue = RunStopContent.Stop;

            // Example: _shouldStop is true from QueryConfiguration; if one channel declines,
            // base.Start is skipped and _shouldStop stays true, so ShouldStop keeps reporting
            // true.
            if (instrumentMemento.ShouldInitiate(_runStopButtonChanged))
            {
                _shouldStop = false;
                base.Start(instrumentMemento);
            }

            // The button change is consumed whether or not hardware was started.
            _runStopButtonChanged = false;
        }

        public override void Stop(InstrumentMemento instrumentMemento)
        {
            // The projection is deferred and is enumerated when HasActiveSessions reads it.
            var channelSources = instrumentMemento.Channels.Cast<Channel>()
                .Select(c => c.SourceIdInfo.Source);

            // When stopping because the monitor mode changed, hardware is not stopped; with active
            // sessions each channel's status is read back, and without them each status becomes
            // Unknown.
            if (StoppingFromMonitorModeChange)
            {
                if (DriverOperations.HasActiveSessions(channelSources))
                {
                    var containsRunningTask = false;

                    foreach (var channel in instrumentMemento.Channels.Cast<Channel>())
                    {
                        var generationStatus = DriverOperations.QueryGenerationStatus(channel.SourceIdInfo);

                        // Example: statuses NotGenerating then any other value leave the flag
                        // true, so the button ends on Stop.
                        containsRunningTask |= generationStatus != GenerationStatus.NotGenerating;

                        channel.GenerationStatus.CurrentValue = generationStatus;
                    }

                    instrumentMemento.RunStopContent.CurrentValue = containsRunningTask
                        ? RunStopContent.Stop
                        : RunStopContent.Run;
                }
                else
                {
                    foreach (var channel in instrumentMemento.Channels.Cast<Channel>())
                    {
                        channel.GenerationStatus.CurrentValue = GenerationStatus.Unknown;
                    }
                }
            }
            else
            {
                // A normal stop resets the button and flags before base.Stop, then marks every
                // channel NotGenerating.
                instrumentMemento.RunStopContent.CurrentValue = RunStopContent.Run;
                _runStopButtonChanged = false;
                _shouldStop = true;
                base.Stop(instrumentMemento);
                foreach (var channel in instrumentMemento.Channels.Cast<Channel>())
                {
                    channel.GenerationStatus.CurrentValue = GenerationStatus.NotGenerating;
                }
            }
        }

        public void Execute(InstrumentMemento instrumentMemento)
        {
            // Monitor mode is decided once, and that decision is used for the whole pass.
            var isMonitorMode = instrumentMemento.MonitorMode.CurrentValue.IsMonitorMode(instrumentMemento.DebugStatus.CurrentValue);

            if (isMonitorMode)
            {
                // In monitor mode the configuration is refreshed from hardware before the channels
                // execute.
                QueryConfiguration(instrumentMemento);
            }
            // All channel attribute writes in this pass go through one BatchedAttributeSetter,
            // which is disposed when the block ends, even on an exception.
            using (var attributeSetter = new BatchedAttributeSetter(instrumentMemento))
            {
                foreach (IChannel channel in instrumentMemento.Channels)
                {
                    ((Channel)channel).Execute(DriverOperations, attributeSetter, out bool shouldStopAfterExecute);

                    // If control mode is changed, the old session will no longer execute hardware tasks.
                    if (!isMonitorMode)
                    {
                        // A channel's stop request counts only in control mode; a monitored session is
                        // not this instance's to stop.
                        _shouldStop |= shouldStopAfterExecute;
                    }
                }
            }
        }

        /// <summary>
        /// Stop the currently executing hardware task.
        /// </summary>
        public void Cancel()
        {
            // Abort is skipped while stopping for a monitor-mode change, matching Stop, which
            // leaves hardware alone in that case.
            if (!StoppingFromMonitorModeChange)
            {
                DriverOperations.Abort();
            }
        }

        public void OnDeviceRenameOrRelink(string oldDeviceName, string newDeviceName)
        {
            DriverOperations.OnDeviceRenameOrRelink(oldDeviceName, newDeviceName);
        }

        public double GetPollInterval(InstrumentMemento instrumentMemento)
        {
            // A fixed interval returned for every memento.
            const double defaultPollInterval = 40;

            return defaultPollInterval;
        }

        public override bool ShouldClearConfiguration(IUpdateInformation updateInformation)
        {
            return DefaultShouldClearConfiguration(updateInformation);
        }

        /// <summary>
        /// Reports the flag gathered by QueryConfiguration, Start, Stop and Execute.
        /// </summary>
        bool IRunModeInformationStrategy.ShouldStop => _shouldStop;

        protected override string DebugControlModeNotSupportedExceptionMessage => Strings.DebugControlModeNotSupportedExceptionMessage;

        protected override bool SupportsAutoMonitoring => true;

        public override bool ShouldStartAfterMonitorModeChange(NationalInstruments.InstrumentFramework.IInstrumentMemento memento)
        {
            return DriverOperations.ShouldStartAfterMonitorModeChange(
                memento.Channels.Cast<Channel>().Select(c => c.SourceIdInfo.Source));
        }

        public void LoadDeembeddingTableFromFile(DeembeddingParameters deembeddingParameters, string source)
        {
            DriverOperations.LoadDeembeddingTableFromFile(deembeddingParameters, source);
        }

        protected override void PreUpdateInstrumentConfiguration(InstrumentMemento instrumentMemento, IUpdateInformation updateInformation)
        {
        }

        protected override void UpdateInstrumentConfiguration(InstrumentMemento instrumentMemento, IUpdateInformation updateInformation, SessionType preferredSessionType)
        {
            // Interaction is re-enabled in finally, so a failing channel configuration still
            // unlocks the UI.
            try
            {
                UpdateConfiguration(instrumentMemento, updateInformation, preferredSessionType);
            }
            finally
            {
                instrumentMemento.IsInteractionEnabled.CurrentValue = true;
            }
        }

        protected override void ChangeInstrumentMonitorMode(InstrumentMemento instrumentMemento, IUpdateInformation updateInformation)
        {
            // The debug state is updated first; in Simulate the configuration is pushed with the
            // preferred session type, and entering control mode arms logging for the next channel
            // query.
            MonitorMode monitorMode = instrumentMemento.MonitorMode.CurrentValue;
            DebugStatus debugStatus = instrumentMemento.DebugStatus.CurrentValue;
            instrumentMemento.DebugConfiguration.UpdateInstrumentDebugState(monitorMode, debugStatus);
            if (monitorMode == MonitorMode.Simulate)
            {
                SessionType preferredSessionType = SessionTypeInformation.GetPreferredSessionTypeForInstrument(instrumentMemento, updateInformation);
                UpdateInstrumentConfiguration(instrumentMemento, updateInformation, preferredSessionType);
            }

            if (monitorMode.IsControlMode(debugStatus))
            {
                _logDebugControlConfiguration = true;
            }
        }

        protected override ValidationResult DebugControlSupported(InstrumentMemento instrumentMemento)
        {
            return ValidationResult.Success;
        }

        protected override void ResetInstrumentStatistics(InstrumentMemento instrumentMemento)
        {
        }

        protected override ISessionOperations CreateSessionOperations(IDriverFactory driverFactory, IDriverOperations driverOperation)
        {
            // The as-cast yields null if the driver utility is not an ISessionOperations.
            return driverFactory.DriverUtility as ISessionOperations;
        }

        private void UpdateConfiguration(InstrumentMemento instrumentMemento, IUpdateInformation updateInformation, SessionType preferredSessionType)
        {
            // The read-only warning is cleared on every update, but the after-apply error is
            // cleared only when some changed attribute is read-only.
            NotificationCollection.Remove(NotificationIdentifiers.ReadOnlyAttributeSetWarning);
            if (updateInformation.ChangedDriverAttributes.Where(attribute => attribute.Access == AttributeAccess.ReadOnly).Any())
            {
                NotificationCollection.Remove(NotificationIdentifiers.ReadOnlyAfterApplyChangesError);
            }

            // Recorded so the next Start passes it to ShouldInitiate, which then consumes it.
            if (updateInformation.ChangedDriverAttributes.Contains(instrumentMemento.RunStopContent))
            {
                _runStopButtonChanged = true;
            }

            // Channels are configured in collection order with the same driver operations and
            // preferred session type.
            foreach (IChannel channel in instrumentMemento.Channels)
            {
                ((Channel)channel).Configure(DriverOperations, updateInformation, preferredSessionType);
            }
        }

        private void QueryChannels(InstrumentMemento instrumentMemento, bool queryDesired)
        {
            // The finally block clears the logging flag, so only one query pass logs even if a
            // channel query throws.
            try
            {
                using (var attributeSetter = new BatchedAttributeSetter(instrumentMemento))
                {
                    foreach (IChannel channel in instrumentMemento.Channels)
                    {
                        ((Channel)channel).Query(DriverOperations, attributeSetter, queryDesired, _logDebugControlConfiguration);
                    }
                }
            }
            finally
            {
                _logDebugControlConfiguration = false;
            }
        }
    }
}
