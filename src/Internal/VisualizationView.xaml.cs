/*
 * Hosts the visualization XAML bound to the visualization view model, and exposes the separate
 * instrument view model that the view interface requires.
 */
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    internal partial class VisualizationView : UserControl, IInstrumentView
    {
        public VisualizationView(IInstrumentViewModel instrumentViewModel, VisualizationViewModel visualizationViewModel)
        {
            InstrumentViewModel = instrumentViewModel;
            InitializeComponent();
            DataContext = visualizationViewModel;
        }

        /// <summary>
        /// Private setter: only the constructor assigns it.
        /// </summary>
        public IInstrumentViewModel InstrumentViewModel { get; private set; }
    }
}
