/*
 * Shows the selected-waveform controls bound to a SelectedWaveformViewModel, and exposes a flag
 * that tells the XAML whether the control is hosted in the tier-two panel.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// Interaction logic for SelectedWaveformView.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal partial class SelectedWaveformView : UserControl
    {
        public SelectedWaveformView(SelectedWaveformViewModel selectedWaveformViewModel, bool forTierTwo)
        {
            InitializeComponent();
            DataContext = selectedWaveformViewModel;
            IsHostedInTierTwo = forTierTwo;
        }

        public bool IsHostedInTierTwo { get; }
    }
}
