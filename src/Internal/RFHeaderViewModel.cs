/*
 * Exposes the output-enabled setting and a caller-supplied generation-status element to the RF
 * header view. It wraps the configuration's OutputEnabled attribute as a boolean view-model
 * attribute and registers that attribute's action lists with the instrument view model, so changes
 * reach the view.
 */
using System.Windows;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// RF Header View Model.
    /// </summary>
    internal sealed class RFHeaderViewModel : BaseViewModel
    {
        private readonly InstrumentViewModel _instrumentViewModel;

        public RFHeaderViewModel(IRFConfiguration rfConfiguration, FrameworkElement generationStatusControl, IInstrumentViewModel instrumentViewModel)
        {
            // The cast requires the concrete InstrumentViewModel; any other IInstrumentViewModel
            // implementation makes it throw InvalidCastException.
            _instrumentViewModel = (InstrumentViewModel)instrumentViewModel;
            GenerationStatusControl = generationStatusControl;
            OutputEnabled = rfConfiguration.OutputEnabled.CreateBooleanViewModelAttribute(instrumentViewModel.Instrument);
            RegisterAttributeActionLists();
        }

        public FrameworkElement GenerationStatusControl { get; }

        public IBooleanViewModelAttribute OutputEnabled { get; }

        private void RegisterAttributeActionLists()
        {
            foreach (IViewModelAttributeActionList actionList in OutputEnabled.CreateViewModelAttributeActionLists())
            {
                _instrumentViewModel.AddAttributeActionList(actionList);
            }
        }
    }
}
