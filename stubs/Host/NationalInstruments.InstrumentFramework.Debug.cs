// Stand-in for the instrument host framework's debug namespace: only what the RF signal generator plug-in names.
using System;
using System.Linq;
using System.Runtime.Serialization;
using NationalInstruments.InstrumentFramework.Converters;

namespace NationalInstruments.InstrumentFramework.Debug
{
    /// <summary>Debug-control driver calls.</summary>
    public interface IDriverOperations
    {
    }

    /// <summary>Whether another program's session is being debugged through the instrument.</summary>
    public enum DebugStatus
    {
        None,
        Controlling,
        WaitingForSessions
    }

    /// <summary>The instrument's debug state.</summary>
    public sealed class DebugConfiguration
    {
        /// <summary>Nothing here reads the debug state, so it is not kept.</summary>
        public void UpdateInstrumentDebugState(MonitorMode monitorMode, DebugStatus debugStatus)
        {
        }
    }

    /// <summary>An error the framework reports to the user.</summary>
    [Serializable]
    public class InstrumentFrameworkException : Exception
    {
        public InstrumentFrameworkException()
        {
        }

        public InstrumentFrameworkException(string message)
            : base(message)
        {
        }

        public InstrumentFrameworkException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        [Obsolete("Formatter-based serialization is obsolete.")]
        protected InstrumentFrameworkException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }

    public static class NotificationFactory
    {
        /// <summary>The first exception an aggregate holds, however deeply nested.</summary>
        public static Exception FlattenException(AggregateException error) => error.Flatten().InnerExceptions.FirstOrDefault() ?? error;
    }

    /// <summary>
    /// Shows an error as the instrument's notification, in the words of the instrument's translator,
    /// else the driver's, else its own.
    /// </summary>
    public sealed class DebugInstrumentErrorStrategy : IInstrumentErrorStrategy
    {
        private readonly IExceptionTranslator _driverExceptionTranslator;
        private readonly IExceptionTranslator _instrumentExceptionTranslator;

        public DebugInstrumentErrorStrategy(IExceptionTranslator driverExceptionTranslator, IDriverOperations debugDriverOperations,
                                            IExceptionTranslator instrumentExceptionTranslator)
        {
            _driverExceptionTranslator = driverExceptionTranslator;
            _instrumentExceptionTranslator = instrumentExceptionTranslator;
        }

        public bool HandleInstrumentWithError(IInstrument instrument, AggregateException error)
        {
            var exception = NotificationFactory.FlattenException(error);
            var translated = _instrumentExceptionTranslator?.Translate(exception) ?? _driverExceptionTranslator?.Translate(exception) ?? exception;
            instrument.Notifications.Add(NotificationIdentifiers.InstrumentError, translated.Message);
            return true;
        }

        public bool UpdateInstrumentErrorHandler(IInstrument instrument)
        {
            instrument.Notifications.Remove(NotificationIdentifiers.InstrumentError);
            return true;
        }

        public void PreviewUpdateInstrumentWithAction(UpdateBehavior updateBehaviorFlags)
        {
        }
    }
}
