/*
 * Hosts the trigger header XAML and binds it to the given view model once the layout has loaded.
 */
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    internal partial class TriggerHeaderView : UserControl
    {
        public TriggerHeaderView(TriggerHeaderViewModel triggerHeaderViewModel)
        {
            InitializeComponent();
            DataContext = triggerHeaderViewModel;
        }
    }
}
