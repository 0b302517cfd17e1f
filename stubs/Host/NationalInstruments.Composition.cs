// Stand-in for the host's composition namespace: only what the RF signal generator plug-in names.
namespace NationalInstruments.Composition
{
    /// <summary>The host's part container, handed to the view models it creates.</summary>
    public interface ICompositionHost
    {
    }
}
