/*
 * Drives the signal-generator instrument panel. The view model builds the header text, the
 * settings-panel blocks, the visualization view, the context and calibration menus and the
 * tier-two items, all from the instrument's memento and its channels. The constructor creates a
 * channel view-model manager and a generation-controls view model, and merges the instrument's
 * resource dictionary into the running application's resources. Each OnChangeAttributes call
 * enables capture and, when run/stop changed, pushes that text into the generation controls.
 * Preset goes through the instrument's update pipeline, and the calibration menu commands open
 * self-calibration dialogs for the channel whose device name matches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RF.Calibration;
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    internal sealed class InstrumentViewModel : BaseInstrumentPanelsInstrumentViewModel
    {
        /// <summary>
        /// Starting weight for the calibration submenu items. History uses it as is and each later
        /// item pre-increments it, giving weights 0, 1 and 2.
        /// </summary>
        private const double DefaultSubMenuWeight = 0;
        private readonly GenerationControlsViewModel _generationControlsViewModel;

        /// <summary>
        /// Built lazily by the GenerationControlsView property on first request and then reused, so
        /// repeated requests from the settings panel get the same control instance.
        /// </summary>
        private GenerationControlsView _generationControlsView;
        /// <summary>
        /// Starts false, so CanCapture reports false until the first OnChangeAttributes call sets
        /// it; nothing in this class sets it back to false.
        /// </summary>
        private bool _canCapture;

        public InstrumentViewModel(IInstrument instrument, NationalInstruments.Composition.ICompositionHost host)
            : base(instrument, host)
        {
            // Channel view models are looked up from this manager when the scrollable settings
            // panel is built and when auxiliary tier-two commands are collected.
            ChannelViewModelManager = new ChannelViewModelManager(this);

            // Merge instrument specific resources into the current application.
            Application.Current.Resources.MergedDictionaries.Add(RFSigGenResources.Instance);

            // Shared by the lazily built generation-controls view, the run/stop context-menu
            // command and OnRunStopContentChanged, which keeps its run/stop text current.
            _generationControlsViewModel = new GenerationControlsViewModel(this);

            // Extends the base sequence rather than replacing it, so verification-required
            // notifications join the types the base already keeps non-dismissible. The get-only
            // property fixes the result at construction.
            NonDismissibleNotificationTypes = base.NonDismissibleNotificationTypes.Append(NotificationType.VerificationRequired);
        }

        public override bool CanCapture
        {
            // Differs from SupportsCapture, which is constantly true: capture is supported from
            // the start but only reported as possible once attributes have changed.
            get { return _canCapture; }
        }

        public override bool SupportsCapture
        {
            get { return true; }
        }

        public InstrumentMemento InstrumentMemento
        {
            // Casts on every read. Channels, run/stop content, generation mode, monitor mode and
            // self-calibration capabilities are all reached through this memento.
            get { return (InstrumentMemento)Instrument.Memento; }
        }

        public override string HeaderTitle
        {
            get { return Resources.Strings.RFSigGen; }
        }

        public override string HeaderSubtitle
        {
            // Hands the custom content from GetCustomHeaderSubtitleContent (a site list, a device
            // string or an empty string) to the base GetHeaderSubtitle together with the
            // instrument.
            get { return GetHeaderSubtitle(GetCustomHeaderSubtitleContent(), Instrument); }
        }

        public override InstrumentNotificationPresentationType InstrumentNotificationPresentationType
        {
            get { return InstrumentNotificationPresentationType.PanelsWithHeaderInfo; }
        }

        public override IEnumerable<NotificationType> NonDismissibleNotificationTypes { get; }
        public override IEnumerable<IChannel> ChannelsForHeaderSubtitle
        {
            get { return InstrumentMemento.Channels; }
        }

        public override string UnlocalizedInstrumentName
        {
            // A fixed identifier that does not change with the display language, unlike
            // HeaderTitle, which comes from the localized strings.
            get { return "NationalInstruments.InstrumentFramework.RFSigGen"; }
        }

        public override bool ShowScrollableRegionSeparator
        {
            get { return true; }
        }

        /// <summary>
        /// Stays null until CreateVisualizationView is first called; later calls reuse the same
        /// instance.
        /// </summary>
        public VisualizationViewModel VisualizationViewModel { get; private set; }

        public ChannelViewModelManager ChannelViewModelManager { get; }

        private GenerationControlsView GenerationControlsView
        {
            get
            {
                if (_generationControlsView == null)
                {
                    _generationControlsView = new GenerationControlsView(_generationControlsViewModel);
                }

                return _generationControlsView;
            }
        }

        public override IInstrumentView CreateVisualizationView()
        {
            // Only the view model is cached; every call returns a new VisualizationView that wraps
            // the same view model.
            if (VisualizationViewModel == null)
            {
                VisualizationViewModel = new VisualizationViewModel(this);
            }

            return new VisualizationView(this, VisualizationViewModel);
        }

        public override IEnumerable<IAttribute> GetAttributesCausingTierTwoClear()
        {
            return Enumerable.Empty<IAttribute>();
        }

        public override double GetLargePanelMinimumHeight()
        {
            double documentBorderThickness = NationalInstruments.InstrumentFramework.Constants.InstrumentPanels.DocumentBorderThickness;

            // The minimum large-panel height is a fixed 300 plus the document border thickness;
            // with a border thickness of 2 this returns 302.
            return documentBorderThickness + 300;
        }

        public override IEnumerable<IAttribute> GetAttributesCausingMinimumHeightChange()
        {
            return Enumerable.Empty<IAttribute>();
        }

        public override IEnumerable<IViewModelAttribute> CreateNonScrollableSettingsPanelViewModelAttributes()
        {
            var builder = new SettingsPanelViewModelAttributeBuilder(Instrument);
            // One block holding a single one-item row for the generation controls. The factory
            // lambda reads the lazy property, so the view is only built when the panel asks for
            // the visual.
            using (builder.AddBlock())
            {
                using (builder.AddRow(SettingsPanelDefaultRowLayoutInformation.GetRowTemplateForAttributeCount(1)))
                {
                    builder.AddCustomItem(new Controls.CustomVisualFactory(() => GenerationControlsView));
                }
            }

            return builder.ViewModelAttributes;
        }

        public override IEnumerable<IViewModelAttribute> CreateSettingsPanelViewModelAttributes()
        {
            var builder = new SettingsPanelViewModelAttributeBuilder(Instrument);
            // The scrollable panel holds only the channel section; with no Channel in the memento
            // the builder stays empty.
            AddChannelsSectionToSettingsPanel(builder);

            return builder.ViewModelAttributes;
        }

        public override IReadOnlyDictionary<string,InstrumentPanelsTierTwoHostInformation> CollectTierTwoInformation()
        {
            // First throws InvalidOperationException when the memento holds no Channel instance,
            // so at least one channel must exist here.
            var channel = InstrumentMemento.Channels.OfType<Channel>().First();
            return channel.CreateTierTwoListItemForChannel(Resources.Strings.InstrumentSettings, this);
        }

        public override IEnumerable<InstrumentPanelsAuxiliaryTierTwoCommandSource> CollectAuxiliaryTierTwoCommandSources()
        {
            var results = new List<InstrumentPanelsAuxiliaryTierTwoCommandSource>();
            // Flattens the de-embedding tier-two command sources of every channel view model into
            // one list; with no channel view models the list is empty.
            foreach (var channelViewModel in ChannelViewModelManager.ChannelViewModels)
            {
                results.AddRange(channelViewModel.DeembeddingConfigurationViewModel.CollectDeembeddingTierTwoCommandSources());
            }

            return results;
        }

        public override FrameworkElement CreateHeaderPanelCustomSection()
        {
            return new CustomHeaderView(new CustomHeaderViewModel(this));
        }

        public override void OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> attributes)
        {
            // Base handling runs first. Capture is then enabled on any attribute change, including
            // changes that do not touch run/stop.
            base.OnChangeAttributes(instrument, attributes);
            _canCapture = true;
            // The run/stop text is refreshed only when that attribute is among the changed ones.
            if (attributes.Contains(InstrumentMemento.RunStopContent))
            {
                OnRunStopContentChanged();
            }
        }

        public void Preset()
        {
            // Only the plug-in's Instrument makes this view model, and Preset is its own; the
            // preset goes through the update pipeline with attribute writes only.
            var updateAction = new UpdateAction(() => ((Instrument)Instrument).Preset(), UpdateBehavior.AttributeWritesOnly);
            Instrument.UpdateHardwareWithAction(updateAction);
        }

        protected override IEnumerable<IMenuItem> CollectInstrumentSpecificContextMenuItems(object commandParameter)
        {
            var menuBuilder = new MenuBuilder();

            // Weights set the order of the items; run/stop gets 0.20 and the separator gets 0.299.
            menuBuilder.AddMenu(
                MenuItemFactory.CreateMenuItem(
                    _generationControlsViewModel.RunStopCommand,
                    NationalInstruments.InstrumentFramework.Resources.Strings.RunStop,
                    0.20,
                    this));

            menuBuilder.AddMenu(
                MenuItemFactory.CreateSeparator(0.299));

            return menuBuilder.MenuItems;
        }

        protected override IEnumerable<IMenuItem> CollectInstrumentSpecificDynamicMenuItems(object commandParameter)
        {
            return Enumerable.Empty<IMenuItem>();
        }

        protected override void AddDeviceSpecificCalibrationMenu(IDeviceInformation deviceInformation, IMenuBuilder builder, ref double previousWeight)
        {
            // The pre-increment both places the group and, because the weight is passed by ref,
            // hands the caller the new value: a previousWeight of 3 gives the group weight 4 and
            // the caller continues from 4.
            using (builder.AddMenuGroup(MenuItemFactory.CreateMenuItem(NationalInstruments.InstrumentFramework.Resources.Strings.HardwareCalibration, ++previousWeight)))
            {
                var subWeight = DefaultSubMenuWeight;
                // None of the three items receives a command parameter; each command captures
                // deviceInformation itself.
                builder.AddMenu(MenuItemFactory.CreateMenuItem(GetHardwareCalibrationCommand(deviceInformation), NationalInstruments.InstrumentFramework.RF.Resources.Strings.History, subWeight, null));
                builder.AddMenu(MenuItemFactory.CreateMenuItem(GetSelfCalibrationCommand(deviceInformation), NationalInstruments.InstrumentFramework.RF.Resources.Strings.SelfCalibrateLabel, ++subWeight, null));
                builder.AddMenu(MenuItemFactory.CreateMenuItem(GetSelfCalibrationRangeCommand(deviceInformation), NationalInstruments.InstrumentFramework.RF.Resources.Strings.SelfCalibrateRangeLabel, ++subWeight, null));
            }
        }

        protected override IEnumerable<IAttribute> GetAttributesCausingLayoutChange()
        {
            // Generation mode is the only attribute reported as changing the layout.
            return InstrumentMemento.GenerationMode.ToEnumerable();
        }

        /// <summary>
        /// In pin-aware mode each channel contributes its non-scrollable attributes directly to the
        /// shared builder.
        /// </summary>
        protected override void AddSettingsPanelViewModelAttributesForChannelForPinAware(ISettingsPanelViewModelAttributeBuilder builder, IChannel channel,
            bool showBlockSeparator)
        {
            ((Channel)channel).CreateNonScrollableSettingsPanelViewModelAttributes(builder);
        }

        protected override IEnumerable<IDeviceInformation> GetMatchingDeviceInformation(IDeviceManager deviceManager, IDeviceInformation originalDeviceInformation)
        {
            var deviceCapabilities = (IDeviceCapabilities)originalDeviceInformation.DeviceCapabilities;

            var uniqueIdentifier = deviceCapabilities.UniqueIdentifier;
            // Candidates must share the original's product identifier, and they are kept only when
            // their capability unique identifier equals the original's. Where is deferred, so the
            // filter runs when the caller enumerates the result.
            return deviceManager.GetDeviceInfosWithMatchingProductId(originalDeviceInformation.ProductIdentifier).Where(deviceInfo =>
            {
                var candidateDeviceCapabilities = (IDeviceCapabilities)deviceInfo.DeviceCapabilities;
                return candidateDeviceCapabilities.UniqueIdentifier == uniqueIdentifier;
            });
        }

        private string GetCustomHeaderSubtitleContent()
        {
            // With an active pin map the subtitle lists sites instead of a device.
            if (PinMapService.IsActive)
            {
                return SitesForHeaderSubtitle;
            }

            // With no channels the subtitle is empty; otherwise the first channel's device string
            // is used.
            if (!ChannelsForHeaderSubtitle.Any())
            {
                return string.Empty;
            }

            var channel = ChannelsForHeaderSubtitle.First();

            var channelString = BuildDeviceInformationDisplayString(channel.DeviceIdInfo, Instrument);

            // A demonstration device gets the demo-mode text and a space in front of its device
            // string.
            if (channel.DevicePresence == DevicePresence.Demonstration)
            {
                channelString = NationalInstruments.InstrumentFramework.Resources.Strings.DeviceDemoMode + " " + channelString;
            }

            return channelString;
        }

        private void OnRunStopContentChanged()
        {
            _generationControlsViewModel.RunStopContent = InstrumentMemento.RunStopContent.CurrentValueAsString;
        }

        private void AddChannelsSectionToSettingsPanel(SettingsPanelViewModelAttributeBuilder builder)
        {
            var channels = InstrumentMemento.Channels.OfType<Channel>();

            if (channels.Any())
            {
                // Single throws when the memento holds more than one Channel, so this section
                // requires exactly one; with none it is skipped.
                var channel = channels.Single();
                var channelViewModel = ChannelViewModelManager.GetChannelViewModelForChannel(channel);
                channel.CreateSettingsPanelViewModelAttributes(builder, channelViewModel);
            }
        }

        /// <summary>
        /// Gets the self calibration range command.
        /// </summary>
        /// <param name="deviceInformation">The device information.</param>
        /// <returns>The self calibration range command.</returns>
        private RelayCommand GetSelfCalibrationRangeCommand(IDeviceInformation deviceInformation)
        {
            // Both calibration commands are enabled only when the base calibration check passes
            // and monitor mode is disabled; this condition is evaluated again each time the
            // command is asked whether it can execute.
            return new RelayCommand(
                o => DisplaySelfCalibrationRangeView(deviceInformation),
                o =>
                    CanExecuteCalibrationCommand(deviceInformation) && (InstrumentMemento.MonitorMode.CurrentValue == MonitorMode.Disable));
        }

        /// <summary>
        /// Gets the self calibration command.
        /// </summary>
        /// <param name="deviceInformation">The device information.</param>
        /// <returns>The self calibration command.</returns>
        private RelayCommand GetSelfCalibrationCommand(IDeviceInformation deviceInformation)
        {
            return new RelayCommand(
                o => DisplaySelfCalibrationView(deviceInformation),
                o =>
                    CanExecuteCalibrationCommand(deviceInformation) && (InstrumentMemento.MonitorMode.CurrentValue == MonitorMode.Disable));
        }

        private void DisplaySelfCalibrationRangeView(IDeviceInformation deviceInformation)
        {
            // First throws InvalidOperationException when no channel's device name matches the
            // device the menu was built for.
            var channel = (Channel)InstrumentMemento.Channels.First(c => c.DeviceIdInfo.Name == deviceInformation.Name);
            var selfCalRangeViewModel = new SelfCalRangePopupViewModel(InstrumentMemento.SelfCalCapabilities,
                channel.SelfCalConfiguration, deviceInformation.Name, this);
            var dialog = new SelfCalRangePopupView(selfCalRangeViewModel);
            dialog.ShowDialog();
        }

        private void DisplaySelfCalibrationView(IDeviceInformation deviceInformation)
        {
            var channel = (Channel)InstrumentMemento.Channels.First(c => c.DeviceIdInfo.Name == deviceInformation.Name);
            // The popup receives the instrument-wide self-calibration capabilities, the matched
            // channel's own self-calibration configuration and the device name.
            var selfCalViewModel = new SelfCalPopupViewModel(InstrumentMemento.SelfCalCapabilities, channel.SelfCalConfiguration, deviceInformation.Name, this);
            var dialog = new SelfCalPopupView(selfCalViewModel);
            dialog.ShowDialog();
        }
    }
}
