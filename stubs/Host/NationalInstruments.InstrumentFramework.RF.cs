// Stand-in for the instrument host framework's RF namespaces: only what the RF signal generator plug-in names.
namespace NationalInstruments.InstrumentFramework.RF
{
    /// <summary>Driver calls shared by the RF instruments.</summary>
    public interface IDriverOperations
    {
    }
}

namespace NationalInstruments.InstrumentFramework.RF.Calibration
{
    /// <summary>Self-calibration driver calls.</summary>
    public interface ISelfCalOperations
    {
    }

    /// <summary>What self-calibration a device offers.</summary>
    public interface ISelfCalCapabilities
    {
    }
}

namespace NationalInstruments.InstrumentFramework.RF.Deembedding
{
    /// <summary>De-embedding driver calls.</summary>
    public interface IDeembeddingOperations
    {
    }

    /// <summary>What de-embedding a device offers.</summary>
    public interface IDeembeddingCapabilities
    {
    }
}
