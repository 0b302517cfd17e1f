/*
 * Presents one signal generator channel to the WPF panels. The constructor wraps the channel's
 * frequency, level and selected-waveform attributes, builds the de-embedding view model, and
 * registers attribute action lists with the instrument view model. Those lists raise
 * property-changed notifications for the generation-status styles and flags. The Create* methods
 * build each view and view model on first use and cache them, so tier-one and tier-two views share
 * one view model wherever they use the same kind. UnregisterAttributeActionLists undoes the
 * registration, including that of any child view models created so far.
 */
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.RF.Deembedding;
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using NationalInstruments.InstrumentFramework.Converters;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    internal sealed class ChannelViewModel : BaseViewModel, IChannelViewModel
    {
        /// <summary>
        /// Passed with _supportedFileExtensions to both FilePathViewModel and
        /// SelectedWaveformViewModel, so both pickers share the same default type and filters.
        /// </summary>
        private static readonly WaveformFileType _defaultWaveformFileTypeExtension = WaveformFileType.Tdms;

        /// <summary>
        /// Each status maps to a style key in RFSigGenResources. A status missing from this table
        /// would make the style getters throw KeyNotFoundException. The two tables below follow the
        /// same rule.
        /// </summary>
        private static readonly IReadOnlyDictionary<GenerationStatus, string> _resourceKeyForGenerationStatus = new Dictionary<GenerationStatus, string>()
        {
            {RFSigGen.GenerationStatus.Generating, "GeneratingIconStyle"},
            {RFSigGen.GenerationStatus.NotGenerating, "NotGeneratingIconStyle"},
            {RFSigGen.GenerationStatus.WaitingForTrigger, "WaitingForTriggerIconStyle"},
            {RFSigGen.GenerationStatus.Unknown, "UnknownGenerationStatusIconStyle"},
        };

        private static readonly IReadOnlyDictionary<GenerationStatus, string> _resourceKeyForLargePanelGenerationStatus = new Dictionary<GenerationStatus, string>()
        {
            {RFSigGen.GenerationStatus.Generating, "LargePanelGeneratingIconStyle"},
            {RFSigGen.GenerationStatus.NotGenerating, "LargePanelNotGeneratingIconStyle"},
            {RFSigGen.GenerationStatus.WaitingForTrigger, "LargePanelWaitingForTriggerIconStyle"},
            {RFSigGen.GenerationStatus.Unknown, "LargePanelUnknownGenerationStatusIconStyle"},
        };

        private static readonly IReadOnlyDictionary<GenerationStatus, string> _resourceKeyForGenerationStatusText = new Dictionary<GenerationStatus, string>()
        {
            {RFSigGen.GenerationStatus.Generating, "GeneratingTextStyle"},
            {RFSigGen.GenerationStatus.NotGenerating, "NotGeneratingTextStyle"},
            {RFSigGen.GenerationStatus.WaitingForTrigger, "WaitingForTriggerTextStyle"},
            {RFSigGen.GenerationStatus.Unknown, "UnknownGenerationStatusTextStyle"},
        };

        /// <summary>
        /// Maps a filter's display label to its wildcard pattern for the file pickers.
        /// </summary>
        private static readonly IReadOnlyDictionary<string, string> _supportedFileExtensions = new Dictionary<string, string>()
        {
            {RFSigGen.Resources.Strings.TDMS, "*.tdms"},
            {RF.Resources.Strings.AllFiles, "*.*"},
        };

        /// <summary>
        /// Holds every list this instance registers with the instrument view model, so that
        /// UnregisterAttributeActionLists removes exactly those lists.
        /// </summary>
        private readonly IList<IViewModelAttributeActionList> _attributeActionLists = new List<IViewModelAttributeActionList>();
        private readonly Channel _channel;
        private readonly InstrumentViewModel _instrumentViewModel;

        /// <summary>
        /// Cached indicator; see GenerationStatus and CreateGenerationStatusIndicator.
        /// </summary>
        private FrameworkElement _generationStatus;

        private FrameworkElement _triggerHeaderView;
        private TriggerHeaderViewModel _triggerHeaderViewModel;

        private FrameworkElement _scriptTriggerViewForTierOne;
        private FrameworkElement _scriptTriggerViewForTierTwo;
        private ScriptTriggerViewModel _scriptTriggerViewModel;

        private FrameworkElement _rfHeaderView;
        private RFHeaderViewModel _rfHeaderViewModel;

        private FrameworkElement _filePathViewForTierOne;
        private FrameworkElement _filePathViewForTierTwo;
        private FilePathViewModel _filePathViewModel;

        private SelectedWaveformView _selectedWaveformViewForTierOne;
        private SelectedWaveformView _selectedWaveformViewForTierTwo;
        private SelectedWaveformViewModel _selectedWaveformViewModel;

        public ChannelViewModel(Channel channel, InstrumentViewModel instrumentViewModel)
        {
            _channel = channel;
            _instrumentViewModel = instrumentViewModel;
            // The attributes must exist before RegisterAttributeActionLists runs, because it asks
            // each one for its action lists.
            FrequencyViewModelAttribute = _channel.RFConfiguration.Frequency.CreateDoubleViewModelAttribute(instrumentViewModel.Instrument);
            // PowerLevel takes priority. OutPortIQLevel is used only when PowerLevel is
            // unavailable.
            if (_channel.RFConfiguration.PowerLevel.Available)
                LevelViewModelAttribute = _channel.RFConfiguration.PowerLevel.CreateDoubleViewModelAttribute(instrumentViewModel.Instrument);
            else if (_channel.RFConfiguration.OutPortIQLevel.Available) {
                LevelViewModelAttribute = _channel.RFConfiguration.OutPortIQLevel.CreateDoubleViewModelAttribute(instrumentViewModel.Instrument);
            }
            SelectedWaveformViewModelAttribute = _channel.ArbConfiguration.WaveformConfiguration.SelectedWaveformAttribute.CreateEnumViewModelAttribute(instrumentViewModel.Instrument);
            
            // The de-embedding view model is given the instrument's table-loading method as a
            // delegate, so loading a table from file goes through the instrument.
            DeembeddingConfigurationViewModel = new DeembeddingConfigurationViewModel(channel.RFConfiguration.DeembeddingConfiguration, ((Instrument)instrumentViewModel.Instrument).LoadDeembeddingTableFromFile, instrumentViewModel, channel.Source, channel.PinMapService);

            // Runs last, because it reads the attributes and DeembeddingConfigurationViewModel
            // assigned above.
            RegisterAttributeActionLists();
        }

        public string Name => _channel.Name.CurrentValue;

        public IDoubleViewModelAttribute FrequencyViewModelAttribute { get; }

        public IDoubleViewModelAttribute LevelViewModelAttribute { get; }

        public IEnumViewModelAttribute SelectedWaveformViewModelAttribute { get; }

        /// <summary>
        /// Built on first access and reused afterwards. Its bindings follow later status changes,
        /// so rebuilding it is never needed.
        /// </summary>
        public FrameworkElement GenerationStatus => _generationStatus ?? (_generationStatus = CreateGenerationStatusIndicator());

        /// <summary>
        /// Looked up again on each read, from the channel's current status. The view is told to
        /// re-read this value when the GenerationStatus attribute changes (see
        /// RegisterAttributeActionLists).
        /// </summary>
        public Style GenerationStatusIconStyle
        {
            get
            {
                var resourceKey = _resourceKeyForGenerationStatus[_channel.GenerationStatus.CurrentValue];
                return (Style)RFSigGenResources.Instance[resourceKey];
            }
        }

        public Style LargePanelGenerationStatusIconStyle
        {
            get
            {
                var resourceKey = _resourceKeyForLargePanelGenerationStatus[_channel.GenerationStatus.CurrentValue];
                return (Style)RFSigGenResources.Instance[resourceKey];
            }
        }

        public Style GenerationStatusTextStyle
        {
            get
            {
                var resourceKey = _resourceKeyForGenerationStatusText[_channel.GenerationStatus.CurrentValue];
                return (Style)RFSigGenResources.Instance[resourceKey];
            }
        }

        /// <summary>
        /// Generating, NotGenerating and Unknown each get a help identifier. WaitingForTrigger
        /// falls through to an empty string.
        /// </summary>
        public string GenerationStatusHelpSourceId
        {
            get
            {
                if (_channel.GenerationStatus.CurrentValue == RFSigGen.GenerationStatus.Generating)
                    return HelpIdentifier.GenerationStatusGenerating;
                if (_channel.GenerationStatus.CurrentValue == RFSigGen.GenerationStatus.NotGenerating)
                    return HelpIdentifier.GenerationStatusNotGenerating;
                return _channel.GenerationStatus.CurrentValue == RFSigGen.GenerationStatus.Unknown ? HelpIdentifier.GenerationStatusUnknown : string.Empty;
            }
        }

        public DeembeddingConfigurationViewModel DeembeddingConfigurationViewModel { get; }

        /// <summary>
        /// A null file path becomes an empty string, so bindings never receive null.
        /// </summary>
        public string ArbWaveformFilePath => _channel.ArbConfiguration.WaveformConfiguration.FilePathAttribute.CurrentValue ?? string.Empty;

        public bool ShouldDisplaySelectedWaveform => GenerationStatusIsKnown &&
                                                     _channel.GenerationMode.CurrentValue == RFSigGen.GenerationMode.ArbWaveform ||
                                                     _channel.GenerationMode.CurrentValue == RFSigGen.GenerationMode.Script;

        /// <summary>
        /// Also notified on GenerationStatus changes, together with the style properties.
        /// </summary>
        public bool GenerationStatusIsKnown => _channel.GenerationStatus.CurrentValue != RFSigGen.GenerationStatus.Unknown;

        /// <summary>
        /// Only the first call's rfConfiguration is used. Later calls return the cached view and
        /// ignore the argument. The header view model receives the GenerationStatus indicator,
        /// which is created on demand here.
        /// </summary>
        public FrameworkElement CreateRFHeaderView(IRFConfiguration rfConfiguration)
        {
            _rfHeaderViewModel = _rfHeaderViewModel ?? new RFHeaderViewModel(rfConfiguration, GenerationStatus, _instrumentViewModel);
            _rfHeaderView = _rfHeaderView ?? new RFHeaderView(_rfHeaderViewModel);
            return _rfHeaderView;
        }

        /// <summary>
        /// The child view models are unregistered only if they were created. Each one manages its
        /// own lists.
        /// </summary>
        public void UnregisterAttributeActionLists()
        {
            foreach (var attributeActionList in _attributeActionLists)
                _instrumentViewModel.RemoveAttributeActionList(attributeActionList);
            _filePathViewModel?.UnregisterAttributeActionLists();
            _selectedWaveformViewModel?.UnregisterAttributeActionLists();
        }

        /// <summary>
        /// A new force-trigger command is built on each call, but the cached TriggerHeaderViewModel
        /// keeps the command from its first construction.
        /// </summary>
        public FrameworkElement CreateTriggerHeaderSection(IAttributeUpdateStrategy attributeUpdater, ITriggerConfiguration triggerConfiguration)
        {
            var forceTriggerCommand = CreateForceTriggerCommand(triggerConfiguration);
            _triggerHeaderViewModel = _triggerHeaderViewModel ?? new TriggerHeaderViewModel(attributeUpdater, triggerConfiguration, forceTriggerCommand, _instrumentViewModel);
            _triggerHeaderView = _triggerHeaderView ?? new TriggerHeaderView(_triggerHeaderViewModel);
            return _triggerHeaderView;
        }

        /// <summary>
        /// Unlike the other Create* methods, this one builds a new button on each call instead of
        /// caching it. Each button gets its own command from CreateForceTriggerCommand.
        /// </summary>
        public FrameworkElement CreateForceTriggerButtonForTierTwo(ITriggerConfiguration triggerConfiguration)
        {
            var forceTriggerCommand = CreateForceTriggerCommand(triggerConfiguration);
            var forceTriggerButton = new ShellButton()
            {
                Style = (Style)InstrumentPanelsResources.Instance["TierTwoButtonStyle"],
                Content = RFSigGen.Resources.Strings.ForceStartTrigger,
                Command = forceTriggerCommand
            };
            forceTriggerButton.SetHelpSourceId(triggerConfiguration.ForceTrigger.HelpSource.Identifier);
            return forceTriggerButton;
        }

        /// <summary>
        /// The tier-one and tier-two script trigger views share one ScriptTriggerViewModel. The
        /// help id is reapplied on every call, so it follows the configuration passed most
        /// recently, even when the view is cached.
        /// </summary>
        public FrameworkElement CreateForceScriptTriggerButtonForTierOne(IScriptGenModeConfiguration scriptGenModeConfiguration)
        {
            _scriptTriggerViewForTierOne = _scriptTriggerViewForTierOne ??
                                           new ScriptTriggerView(CreateScriptTriggerViewModel(scriptGenModeConfiguration), true) { Width = 168 };
            _scriptTriggerViewForTierOne.SetHelpSourceId(scriptGenModeConfiguration.ForceTrigger.HelpSource.Identifier);
            return _scriptTriggerViewForTierOne;
        }

        public FrameworkElement CreateForceScriptTriggerButtonForTierTwo(IScriptGenModeConfiguration scriptGenModeConfiguration)
        {
            _scriptTriggerViewForTierTwo = _scriptTriggerViewForTierTwo ??
                                           new ScriptTriggerView(CreateScriptTriggerViewModel(scriptGenModeConfiguration), false)
                                           {
                                               Width = (double)InstrumentPanelsResources.Instance["TierTwoControlWidth"]
                                           };
            _scriptTriggerViewForTierTwo.SetHelpSourceId(scriptGenModeConfiguration.ForceTrigger.HelpSource.Identifier);
            return _scriptTriggerViewForTierTwo;
        }

        /// <summary>
        /// Both tiers share one FilePathViewModel. The bool argument is false here and true for the
        /// tier-two view.
        /// </summary>
        public FrameworkElement CreateFilePathViewForTierOne(IFilePathAttribute filePathAttribute) =>
            _filePathViewForTierOne ?? (_filePathViewForTierOne = new FilePathView(GetFilePathViewModel(filePathAttribute), false));

        public FrameworkElement CreateFilePathViewForTierTwo(IFilePathAttribute filePathAttribute) =>
            _filePathViewForTierTwo ?? (_filePathViewForTierTwo = new FilePathView(GetFilePathViewModel(filePathAttribute), true));

        /// <summary>
        /// Only the first call's attributes reach the shared SelectedWaveformViewModel. Later
        /// calls, from either tier, reuse it.
        /// </summary>
        public FrameworkElement CreateSelectedWaveformViewForTierOne(IEnumAttribute<string> selectedWaveformAttribute, IFilePathAttribute filePathAttribute, IBooleanAttribute addWaveformAttribute, IBooleanAttribute deleteWaveformAttribute)
        {
            if (_selectedWaveformViewForTierOne == null)
            {
                var selectedWaveformViewModel = GetSelectedWaveformViewModel(selectedWaveformAttribute, filePathAttribute, addWaveformAttribute, deleteWaveformAttribute);
                _selectedWaveformViewForTierOne = new SelectedWaveformView(selectedWaveformViewModel, false);
            }
            return _selectedWaveformViewForTierOne;
        }

        public FrameworkElement CreateSelectedWaveformViewForTierTwo(IEnumAttribute<string> selectedWaveformAttribute, IFilePathAttribute filePathAttribute, IBooleanAttribute addWaveformAttribute, IBooleanAttribute deleteWaveformAttribute)
        {
            if (_selectedWaveformViewForTierTwo == null)
            {
                var selectedWaveformViewModel = GetSelectedWaveformViewModel(selectedWaveformAttribute, filePathAttribute, addWaveformAttribute, deleteWaveformAttribute);
                _selectedWaveformViewForTierTwo = new SelectedWaveformView(selectedWaveformViewModel, true);
            }
            return _selectedWaveformViewForTierTwo;
        }

        /// <summary>
        /// Returns false when the instrument or its memento is null, while the instrument waits for
        /// sessions, while it is in monitor mode, or when it cannot be stopped. The memento is cast
        /// to InstrumentMemento, so a memento of another type throws instead of returning false.
        /// </summary>
        private static bool CanExecuteForceTriggerCommand(IInstrument instrument)
        {
            var instrumentMemento = (InstrumentMemento)instrument?.Memento;
            return instrumentMemento != null
                && !instrumentMemento.MonitorMode.CurrentValue.IsWaitingForSessions(instrumentMemento.DebugStatus.CurrentValue)
                && !instrumentMemento.MonitorMode.CurrentValue.IsMonitorMode(instrumentMemento.DebugStatus.CurrentValue)
                && instrument.CanStopInstrument;
        }

        private FilePathViewModel GetFilePathViewModel(IFilePathAttribute filePathAttribute) =>
           _filePathViewModel ?? (_filePathViewModel = new FilePathViewModel(_instrumentViewModel, filePathAttribute, _supportedFileExtensions, _defaultWaveformFileTypeExtension));

        /// <summary>
        /// Despite the name, the view model is created once and then reused by both tiers.
        /// CanExecuteForceTriggerCommand is passed in as the enable check.
        /// </summary>
        private ScriptTriggerViewModel CreateScriptTriggerViewModel(IScriptGenModeConfiguration scriptGenModeConfiguration)
        {
            _scriptTriggerViewModel = _scriptTriggerViewModel ?? new ScriptTriggerViewModel(_instrumentViewModel, scriptGenModeConfiguration, CanExecuteForceTriggerCommand);
            return _scriptTriggerViewModel;
        }

        /// <summary>
        /// The two local functions capture triggerConfiguration and the instrument view model.
        /// Executing the command sends an update action that sets ForceTrigger to true, through the
        /// instrument.
        /// </summary>
        private ICommand CreateForceTriggerCommand(ITriggerConfiguration triggerConfiguration)
        {
            var forceTriggerAttribute = triggerConfiguration.ForceTrigger;
            void ForceTriggerCommandExecute(object o) => _instrumentViewModel.Instrument.UpdateHardwareWithAction(forceTriggerAttribute.CreateUpdateAction(true, null));
            // Besides the instrument-state check, forcing a trigger also requires a start trigger
            // type other than None.
            bool ForceTriggerCommandCanExecute(object o) => CanExecuteForceTriggerCommand(_instrumentViewModel.Instrument) &&
                                                     triggerConfiguration.StartTriggerType.CurrentValue != StartTriggerType.None;
            return new RelayCommand(ForceTriggerCommandExecute, ForceTriggerCommandCanExecute);
        }

        /// <summary>
        /// One list forwards attribute changes to NotifyPropertyChanged on this instance.
        /// </summary>
        private void RegisterAttributeActionLists()
        {
            var generationStatusAttributeActionList = AttributeActionListFactory.CreateViewModelAttributeActionList(NotifyPropertyChanged);
            // A single GenerationStatus change raises notifications for all six listed properties,
            // so the status styles, flags and help id refresh together.
            generationStatusAttributeActionList.AddMany(_channel.GenerationStatus,
                nameof(GenerationStatusIconStyle),
                nameof(LargePanelGenerationStatusIconStyle),
                nameof(GenerationStatusTextStyle),
                nameof(ShouldDisplaySelectedWaveform),
                nameof(GenerationStatusIsKnown),
                nameof(GenerationStatusHelpSourceId));

            // Notified on GenerationMode changes as well, because ShouldDisplaySelectedWaveform
            // reads the generation mode in addition to the status.
            generationStatusAttributeActionList.Add(_channel.GenerationMode, () => ShouldDisplaySelectedWaveform);
            generationStatusAttributeActionList.Add(_channel.ArbConfiguration.WaveformConfiguration.FilePathAttribute, () => ArbWaveformFilePath);
            _attributeActionLists.Add(generationStatusAttributeActionList);

            // The child attribute wrappers and the de-embedding view model provide their own
            // lists. They are stored here so that UnregisterAttributeActionLists can remove them
            // as well.
            _attributeActionLists.AddRange(FrequencyViewModelAttribute.CreateViewModelAttributeActionLists());
            _attributeActionLists.AddRange(LevelViewModelAttribute.CreateViewModelAttributeActionLists());
            _attributeActionLists.AddRange(SelectedWaveformViewModelAttribute.CreateViewModelAttributeActionLists());
            _attributeActionLists.AddRange(DeembeddingConfigurationViewModel.CreateViewModelAttributeActionLists());

            // Registration happens only after all lists are collected, so the instrument view
            // model receives the same set that is later removed.
            foreach (var attributeActionList in _attributeActionLists)
                _instrumentViewModel.AddAttributeActionList(attributeActionList);
        }

        private FrameworkElement CreateGenerationStatusIndicator()
        {
            // Uses a plain Control with this instance as its DataContext. The bound Style supplies
            // the icon, and NotifyPropertyChanged on GenerationStatusIconStyle and
            // GenerationStatusHelpSourceId updates it in place.
            var indicatorControl = new Control {DataContext = this};
            indicatorControl.SetBinding(FrameworkElement.StyleProperty, new Binding(nameof(GenerationStatusIconStyle)));
            indicatorControl.SetBinding(HelpSourceExtensions.HelpSourceIdProperty, new Binding(nameof(GenerationStatusHelpSourceId)));
            return indicatorControl;
        }

        /// <summary>
        /// Creates the shared view model once and returns it on every later call, whatever
        /// arguments are passed.
        /// </summary>
        private SelectedWaveformViewModel GetSelectedWaveformViewModel(IEnumAttribute<string> selectedWaveformAttribute, IFilePathAttribute filePathAttribute, IBooleanAttribute addWaveformAttribute, IBooleanAttribute deleteWaveformAttribute)
        {
            if (_selectedWaveformViewModel == null)
            {
                _selectedWaveformViewModel = new SelectedWaveformViewModel(_instrumentViewModel, selectedWaveformAttribute, filePathAttribute, addWaveformAttribute, deleteWaveformAttribute, _supportedFileExtensions, _defaultWaveformFileTypeExtension);
            }
            return _selectedWaveformViewModel;
        }
    }
}
