/*
 * View model for picking, adding and deleting waveforms. It wraps the selected-waveform attribute
 * as an enum view-model attribute and the file path as a string view-model attribute. Add loads a
 * file into the file path and then marks the add attribute dirty; delete only marks the delete
 * attribute dirty. Both go through configure-only updates on the instrument and are enabled only
 * while waveform selection is supported. Action lists registered at construction keep the derived
 * properties and command state refreshed until UnregisterAttributeActionLists detaches them.
 */
using System.Collections.Generic;
using System.Windows.Input;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// SelectedWaveformViewModel.
    /// </summary>
    internal sealed class SelectedWaveformViewModel : BaseViewModel
    {
        private readonly IInstrumentViewModel _instrumentViewModel;

        private readonly IEnumAttribute<string> _selectedWaveformAttribute;
        private readonly IBooleanAttribute _addWaveformAttribute;
        private readonly IBooleanAttribute _deleteWaveformAttribute;
        private readonly IFilePathAttribute _filePathAttribute;
        private readonly IStringViewModelAttribute _filePathViewModelAttribute;

        private readonly IReadOnlyDictionary<string, string> _supportedFileExtensions;
        private readonly WaveformFileType _defaultWaveformFileTypeExtension;

        /// <summary>
        /// Holds every action list handed to the instrument view model, so
        /// UnregisterAttributeActionLists removes exactly those lists.
        /// </summary>
        private readonly IList<IViewModelAttributeActionList> _attributeActionLists = new List<IViewModelAttributeActionList>();

        public SelectedWaveformViewModel(
            IInstrumentViewModel instrumentViewModel,
            IEnumAttribute<string> selectedWaveformAttribute,
            IFilePathAttribute filePathAttribute,
            IBooleanAttribute addWaveformAttribute,
            IBooleanAttribute deleteWaveformAttribute,
            IReadOnlyDictionary<string, string> supportedFileExtensions,
            WaveformFileType defaultWaveformFileTypeExtension)
        {
            _instrumentViewModel = instrumentViewModel;

            _selectedWaveformAttribute = selectedWaveformAttribute;
            _addWaveformAttribute = addWaveformAttribute;
            _deleteWaveformAttribute = deleteWaveformAttribute;
            _filePathAttribute = filePathAttribute;

            SelectedWaveformViewModelAttribute = selectedWaveformAttribute.CreateEnumViewModelAttribute(instrumentViewModel.Instrument);
            _filePathViewModelAttribute = filePathAttribute.CreateStringViewModelAttribute(instrumentViewModel.Instrument);

            AddWaveformCommand = new RelayCommand(AddWaveformCommandHandler, CanExecuteAddWaveformCommand);
            DeleteWaveformCommand = new RelayCommand(DeleteWaveformCommandHandler, CanExecuteDeleteWaveformCommand);

            _supportedFileExtensions = supportedFileExtensions;
            _defaultWaveformFileTypeExtension = defaultWaveformFileTypeExtension;

            // Runs after the fields are set, because it reads SelectedWaveformViewModelAttribute
            // and the instrument's memento.
            RegisterAttributeActionLists();
        }

        public ICommand AddWaveformCommand { get; }

        public ICommand DeleteWaveformCommand { get; }

        public IEnumViewModelAttribute SelectedWaveformViewModelAttribute { get; }

        /// <summary>
        /// Chooses a different help id when an unnamed waveform is selected, the same case in which
        /// the add command is disabled.
        /// </summary>
        public string AddWaveformHelpSourceId => WaveformConfigurationUtility.IsUnnamedWaveformSelected(_selectedWaveformAttribute)
            ? HelpIdentifier.AddWaveformWhenSelectedWaveformIsUnnamed
            : HelpIdentifier.AddWaveform;

        /// <summary>
        /// True only when the view-model attribute exists with ReadWrite access and the monitor
        /// mode is None; a null instrument or memento makes the comparison false.
        /// </summary>
        public bool SupportsWaveformSelection => SelectedWaveformViewModelAttribute is { Access: AttributeAccess.ReadWrite } && _instrumentViewModel?.Instrument?.Memento?.MonitorMode.CurrentValue == Converters.MonitorMode.None;

        /// <summary>
        /// Removes each list this instance registered; if it is not called, the lists stay
        /// registered with the instrument view model.
        /// </summary>
        public void UnregisterAttributeActionLists()
        {
            foreach (IViewModelAttributeActionList actionList in _attributeActionLists)
            {
                _instrumentViewModel.RemoveAttributeActionList(actionList);
            }
        }

        /// <summary>
        /// Loads the chosen file into the file path through LoadFile first, then queues a
        /// ConfigureOnly update whose action marks the add attribute dirty.
        /// </summary>
        private void AddWaveformCommandHandler(object obj)
        {
            _filePathAttribute.LoadFile(_filePathViewModelAttribute, _supportedFileExtensions, _defaultWaveformFileTypeExtension);

            UpdateAction addWaveformAction = new UpdateAction(
                hardwareUpdateAction: () =>
                {
                    _addWaveformAttribute.MarkDirty();
                },
                updateBehavior: UpdateBehavior.ConfigureOnly);

            _instrumentViewModel.Instrument.UpdateHardwareWithAction(addWaveformAction);
        }

        /// <summary>
        /// Disabled when an unnamed waveform is selected or selection is unsupported.
        /// </summary>
        private bool CanExecuteAddWaveformCommand(object canExecuteParameter)
        {
            return !WaveformConfigurationUtility.IsUnnamedWaveformSelected(_selectedWaveformAttribute) && SupportsWaveformSelection;
        }

        /// <summary>
        /// Unlike add, no file is loaded here; only the delete attribute is marked dirty through a
        /// ConfigureOnly update.
        /// </summary>
        private void DeleteWaveformCommandHandler(object obj)
        {
            UpdateAction deleteWaveformAction = new UpdateAction(
                hardwareUpdateAction: () =>
                {
                    _deleteWaveformAttribute.MarkDirty();
                },
                updateBehavior: UpdateBehavior.ConfigureOnly);

            _instrumentViewModel.Instrument.UpdateHardwareWithAction(deleteWaveformAction);
        }

        /// <summary>
        /// Disabled when no waveform is selected or selection is unsupported.
        /// </summary>
        private bool CanExecuteDeleteWaveformCommand(object canExecuteParameter)
        {
            return !WaveformConfigurationUtility.IsNoWaveformSelected(_selectedWaveformAttribute) && SupportsWaveformSelection;
        }

        /// <summary>
        /// Gathers the selected attribute's own action lists plus one that raises property changes.
        /// A monitor-mode change refreshes SupportsWaveformSelection. A selection change refreshes
        /// that property and AddWaveformHelpSourceId and also calls
        /// CommandExtensions.InvalidateRequerySuggested.
        /// </summary>
        private void RegisterAttributeActionLists()
        {
            _attributeActionLists.AddRange(SelectedWaveformViewModelAttribute.CreateViewModelAttributeActionLists());

            IViewModelAttributeActionList actionList = AttributeActionListFactory.CreateViewModelAttributeActionList(NotifyPropertyChanged);

            // Reads Memento directly, so unlike SupportsWaveformSelection this needs a non-null
            // memento at construction.
            actionList.AddMany(_instrumentViewModel.Instrument.Memento.MonitorMode, nameof(SupportsWaveformSelection));
            actionList.AddMany(SelectedWaveformViewModelAttribute, nameof(SupportsWaveformSelection), nameof(AddWaveformHelpSourceId));
            actionList.Add(SelectedWaveformViewModelAttribute, CommandExtensions.InvalidateRequerySuggested);

            _attributeActionLists.Add(actionList);

            foreach (IViewModelAttributeActionList attributeActionList in _attributeActionLists)
            {
                _instrumentViewModel.AddAttributeActionList(attributeActionList);
            }
        }
    }
}
