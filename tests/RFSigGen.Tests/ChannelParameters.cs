using NationalInstruments.InstrumentFramework;

namespace RFSigGen.Tests
{
    /// <summary>The source the tests' attributes are written for.</summary>
    internal sealed class ChannelParameters : IChannelParameters
    {
        public ChannelParameters(string source)
        {
            Source = source;
        }

        public string Source { get; }
    }
}
