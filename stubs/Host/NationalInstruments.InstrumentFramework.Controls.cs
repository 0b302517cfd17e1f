// Stand-in for the instrument host framework's controls (namespace NationalInstruments.InstrumentFramework.Controls):
// only what the RF signal generator plug-in names.
namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>How a numeric text box steps its value.</summary>
    public enum NumericTextBoxInteractionModes
    {
        MaxDecimalAndAdaptiveStep
    }
}
