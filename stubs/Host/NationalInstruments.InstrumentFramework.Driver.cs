// Stand-in for the instrument host framework's driver and device interfaces (namespace NationalInstruments.InstrumentFramework):
// only the members the RF signal generator plug-in calls or implements.
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>Wraps an instrument driver's calls.</summary>
    public interface IDriverOperations
    {
        /// <summary>Applies the written settings and starts generating.</summary>
        void Initiate();

        /// <summary>Stops generating.</summary>
        void Abort();
    }

    /// <summary>What a device can do.</summary>
    public interface IDeviceCapabilities
    {
        string ProductName { get; }

        /// <summary>The sources a channel can generate on, such as "PXI1Slot2/0".</summary>
        IEnumerable<string> Sources { get; }
    }

    /// <summary>Identifies the driver source a channel generates on.</summary>
    public interface IChannelParameters
    {
        string Source { get; }
    }

    /// <summary>The kind of driver session to open.</summary>
    public enum SessionType
    {
    }

    /// <summary>Identifies one logical source of a driver session.</summary>
    public class SourceIdentificationInformation
    {
        public SourceIdentificationInformation(string source)
        {
            Source = source;
        }

        public string Source { get; }
    }

    /// <summary>The edge a digital trigger fires on.</summary>
    public enum TriggerEdge
    {
        Rising,
        Falling
    }
}
