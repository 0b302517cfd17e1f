// Stand-in for the instrument host framework's numeric formatting interface: only what the RF signal generator plug-in names.
namespace NationalInstruments.InstrumentFramework.Specifications.Internal
{
    /// <summary>Formats a number with its units.</summary>
    public interface INumericValueFormatter
    {
    }
}
