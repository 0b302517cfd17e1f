/*
 * Header user control whose bindings resolve against the header view model passed in.
 */
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    internal partial class CustomHeaderView : UserControl
    {
        public CustomHeaderView(BaseInstrumentHeaderViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
