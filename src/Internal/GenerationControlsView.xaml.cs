using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

#nullable enable

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// View subscribed to GenerationControlsViewModel.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506: Avoid excessive class coupling", Justification = "Auto generated code")]
    internal partial class GenerationControlsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenerationControlsView"/> class.
        /// </summary>
        /// <param name="generationControlsViewModel">View model.</param>
        public GenerationControlsView(GenerationControlsViewModel generationControlsViewModel)
        {
            // The XAML-defined controls must exist before the data context is set so their
            // bindings resolve against the view model.
            InitializeComponent();

            DataContext = generationControlsViewModel;
        }
    }
}
