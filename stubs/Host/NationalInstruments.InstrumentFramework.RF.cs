// Stand-in for the instrument host framework's RF namespace: only what the RF signal generator plug-in names.
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RF
{
    /// <summary>Driver calls shared by the RF instruments: the RF ports of a source.</summary>
    public interface IDriverOperations
    {
        IEnumerable<string> GetPorts(string source);

        string GetPort(string source, bool queryDesired);

        void SetPort(string source, string port);
    }
}
