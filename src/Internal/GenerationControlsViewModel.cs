using NationalInstruments;
using NationalInstruments.Composition;
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.Converters;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
#nullable enable
namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// View model for generation controls.
    /// </summary>
    internal sealed class GenerationControlsViewModel : BaseRunButtonViewModel, IFinalizeViewModelObserver
    {
        private readonly InstrumentViewModel _instrumentViewModel;
        private readonly ChoiceCommandParameter _generationModeChoiceCommandParameter = new();
        private string _runStopContent;
        private readonly IList<IViewModelAttributeActionList> _viewModelAttributeActionLists = new List<IViewModelAttributeActionList>();

        /// <summary>
        /// Initializes a new instance of the <see cref="GenerationControlsViewModel"/> class.
        /// </summary>
        /// <param name="instrumentViewModel">Associated instrument.</param>
        public GenerationControlsViewModel(InstrumentViewModel instrumentViewModel)
            : base(instrumentViewModel)
        {
            _instrumentViewModel = instrumentViewModel;
            // Registered for state and finalize notifications; FinalizeViewModel releases the
            // commands when the view model is finalized.
            _instrumentViewModel.AddStateObserver(this);
            _instrumentViewModel.AddFinalizeObserver(this);

            // Create commands
            RunStopCommand = new RelayCommand(RunStopCommandHandler, CanExecuteRunCommandForInstrument);
            // Seeded from the memento's run/stop content so the button text matches the instrument
            // state at creation.
            _runStopContent = _instrumentViewModel.InstrumentMemento.RunStopContent.CurrentValueAsString;

            PresetCommand = new RelayCommand(PresetCommandHandler, CanExecuteControlCommands);

            // Action lists must be registered before UpdateGenerationModeChoices so later mode
            // changes rebuild the choice list.
            RegisterAttributeActionLists();

            // Controls for tier one (can also be moved to tier two)
            var generationModeChoiceCommand = new ShellRelayCommand(OnSelection, CanExecuteControlCommandsShellRelay)
            {
                UIType = "choice",
                UniqueId = "GenerationModeChoiceCommand",
                LabelTitle = _instrumentViewModel.InstrumentMemento.GenerationMode.HelpSource.Identifier,
            };

            GenerationModeChoiceCommand = generationModeChoiceCommand;

            UpdateGenerationModeChoices();
        }

        /// <summary>
        /// Gets the command to execute the preset.
        /// </summary>
        public ICommand PresetCommand { get; private set; }

        /// <summary>
        /// Gets the command to toggle between Run or Stop.
        /// </summary>
        public ICommand RunStopCommand { get; private set; }

        /// <summary>
        /// Gets or sets the value of the RunStopContent.
        /// </summary>
        public string RunStopContent
        {
            get
            {
                return _runStopContent;
            }

            set
            {
                _runStopContent = value;
                NotifyPropertyChanged(nameof(RunStopContent));
            }
        }

        /// <summary>
        /// Gets the command to execute on generation mode changed event.
        /// </summary>
        public ICommandEx GenerationModeChoiceCommand { get; private set; }

        /// <summary>
        /// Gets the command parameter for the generation mode.
        /// </summary>
        public ChoiceCommandParameter GenerationModeChoiceCommandParameter
        {
            get
            {
                // Chosen is refreshed from the memento on every read, so the control always shows
                // the current mode even after changes made elsewhere.
                _generationModeChoiceCommandParameter.Chosen = GenerationMode;
                return _generationModeChoiceCommandParameter;
            }
        }

        /// <summary>
        /// Gets a value indicating whether multiple generation modes are supported.
        /// </summary>
        public bool MultipleGenerationModesSupported => _instrumentViewModel.InstrumentMemento.GenerationModesSupported.Count() > 1;

        /// <summary>
        /// Gets a value indicating whether generation mode is set to script.
        /// </summary>
        public bool InScriptMode => GenerationMode == GenerationMode.Script;

        /// <summary>
        /// Gets a value indicating whether waveform name is set to No Waveform in ArbWaveform mode.
        /// </summary>
        public bool NoWaveformSelected
        {
            get
            {
                // Only arb waveform mode has a selectable waveform; other modes never report no
                // waveform selected.
                if (GenerationMode == GenerationMode.ArbWaveform)
                {
                    // True when any channel has no waveform selected.
                    return _instrumentViewModel.InstrumentMemento.Channels.OfType<Channel>().Any(channel => WaveformConfigurationUtility.IsNoWaveformSelected(channel.ArbConfiguration.WaveformConfiguration.SelectedWaveformAttribute));
                }
                else
                {
                    return false;
                }
            }
        }

        private GenerationMode GenerationMode
        {
            get => _instrumentViewModel.InstrumentMemento.GenerationMode.CurrentValue;

            set
            {
                // Writing the same mode again is skipped to avoid a needless hardware update and
                // layout change.
                if (_instrumentViewModel.InstrumentMemento.GenerationMode.CurrentValue != value)
                {
                    void updateGenerationMode() => _instrumentViewModel.InstrumentMemento.GenerationMode.CurrentValue = value;

                    // The mode is applied through the instrument's update path with a layout
                    // change, since the panels depend on the mode.
                    var updateAction = new UpdateAction(updateGenerationMode, UpdateBehavior.LayoutChange);
                    _instrumentViewModel.Instrument.UpdateHardwareWithAction(updateAction);
                }
            }
        }

        /// <inheritdoc/>
        public void FinalizeViewModel()
        {
            // Commands are dropped so bindings stop holding handlers that reference the instrument
            // view model.
            RunStopCommand = null!;
            PresetCommand = null!;
            GenerationModeChoiceCommand = null!;
        }

        private void PresetCommandHandler(object? obj)
        {
            _instrumentViewModel.Preset();
        }

        private void RunStopCommandHandler(object? obj)
        {
            // Run/stop content is set to Stop before starting so the button shows Stop while the
            // instrument runs.
            if (_instrumentViewModel.CanStartInstrument)
            {
                _instrumentViewModel.InstrumentMemento.RunStopContent.CurrentValue = Internal.RunStopContent.Stop;
                _instrumentViewModel.Instrument.StartInstrument();
            }
            else
            {
                _instrumentViewModel.Instrument.StopInstrument();
            }
        }

        private void OnSelection(ICommandParameter parameter, ICompositionHost? host, DocumentEditSite? site)
        {
            var choice = (ChoiceCommandParameter)parameter;
            GenerationMode = (GenerationMode)choice.Chosen;
        }

        /// <summary>
        /// Control commands are disabled in monitor mode and whenever the instrument or memento is
        /// missing.
        /// </summary>
        private bool CanExecuteControlCommands(object? canExecuteParameter) =>
                _instrumentViewModel?.Instrument?.Memento is { } memento &&
                memento.MonitorMode.CurrentValue != MonitorMode.Monitor;

        private bool CanExecuteControlCommandsShellRelay(ICommandParameter parameter, ICompositionHost? host, DocumentEditSite? site) =>
                CanExecuteControlCommands(parameter);

        private void UpdateGenerationModeChoices()
        {
            var choices = new List<ChoiceCommandParameterChoice>();
            // Script mode stands apart: while in it only Script is listed, otherwise Script is
            // left out; for example, with CW, ArbWaveform and Script supported and ArbWaveform
            // current, the list holds CW and ArbWaveform.
            foreach (var kvp in _instrumentViewModel.InstrumentMemento.GenerationMode.SupportedEnumValueInformationPairs.Where(ModeAllowed))
            {
                // Labels are shown upper-case in the current culture; no image is attached.
                choices.Add(new ChoiceCommandParameterChoice(kvp.Key, (ImageSource?)null, kvp.Value.ValueAsString.ToUpper(CultureInfo.CurrentCulture)));
            }

            GenerationModeChoiceCommandParameter.Choices = choices;
            // The mode may have changed, which changes whether the no-waveform warning applies.
            UpdateNoWaveformSelected();
        }

        private bool ModeAllowed(KeyValuePair<GenerationMode, IEnumValueInformation> kvp)
        {
            if (InScriptMode)
            {
                return kvp.Key == GenerationMode.Script;
            }

            return kvp.Key != GenerationMode.Script;
        }

        // This UI will update when the model arb criteria are set which can happen at an arbitrary time.
        private void UpdateNoWaveformSelected()
        {
            NotifyPropertyChanged(nameof(NoWaveformSelected));
        }

        private void RegisterAttributeActionLists()
        {
            // Register action list to update the generation type choices when the generation mode is changed.
            IViewModelAttributeActionList generationAttributeActionList = AttributeActionListFactory.CreateViewModelAttributeActionList(NotifyPropertyChanged);
            generationAttributeActionList.Add(_instrumentViewModel.InstrumentMemento.GenerationMode, UpdateGenerationModeChoices);
            generationAttributeActionList.Add(_instrumentViewModel.InstrumentMemento.IsInstrumentConfigurationComplete, () =>
            {
                UpdateNoWaveformSelected();
                // Configuration completeness gates the run command, so command states must be
                // requeried when it changes.
                CommandExtensions.InvalidateRequerySuggested(); // Update the state of commands on MainToolbar: Start, Stop, Configure
            });
            _viewModelAttributeActionLists.Add(generationAttributeActionList);

            foreach (var viewModelAttributeActionList in _viewModelAttributeActionLists)
            {
                _instrumentViewModel.AddAttributeActionList(viewModelAttributeActionList);
            }
        }

        /// <summary>
        /// Run is also blocked until the instrument configuration is complete.
        /// </summary>
        private bool CanExecuteRunCommandForInstrument(object? canExecuteParameter) =>
            CanExecuteRunCommand(canExecuteParameter) &&
            _instrumentViewModel.InstrumentMemento.IsInstrumentConfigurationComplete.CurrentValue;
    }
}
