/*
 * WPF user control for the RF header; its XAML bindings resolve against the RFHeaderViewModel
 * passed in, which is set as DataContext once the XAML has loaded.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// Interaction logic for RFHeaderView.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal partial class RFHeaderView : UserControl
    {
        public RFHeaderView(RFHeaderViewModel rfHeaderViewModel)
        {
            InitializeComponent();
            DataContext = rfHeaderViewModel;
        }
    }
}
