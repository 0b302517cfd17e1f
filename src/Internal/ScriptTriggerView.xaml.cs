/*
 * Hosts the force-script-trigger controls bound to a ScriptTriggerViewModel, with a flag the XAML
 * can read to tell whether it sits in the tier-one panel.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// Interaction logic for ScriptTriggerView.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal partial class ScriptTriggerView : UserControl
    {
        public ScriptTriggerView(ScriptTriggerViewModel scriptTriggerViewModel, bool isHostedInTierOne)
        {
            // Set before InitializeComponent, so the flag already has its value while the XAML
            // loads.
            IsHostedInTierOne = isHostedInTierOne;
            InitializeComponent();
            DataContext = scriptTriggerViewModel;
        }

        public bool IsHostedInTierOne { get; }
    }
}
