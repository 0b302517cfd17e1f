// Stand-in for the instrument host framework's debug namespace: only what the RF signal generator plug-in names.
using System;
using System.Runtime.Serialization;

namespace NationalInstruments.InstrumentFramework.Debug
{
    /// <summary>Debug-control driver calls.</summary>
    public interface IDriverOperations
    {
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
}
