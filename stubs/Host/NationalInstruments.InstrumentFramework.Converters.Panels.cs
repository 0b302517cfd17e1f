// Stand-in for the instrument host framework's panel view models, menus, commands and resources
// (namespace NationalInstruments.InstrumentFramework.Converters): only the members the RF signal generator plug-in
// calls, overrides or passes on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using NationalInstruments.Composition;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.Converters
{
    public enum InstrumentNotificationPresentationType
    {
        PanelsWithHeaderInfo
    }

    public enum NotificationType
    {
        Error,
        VerificationRequired
    }

    public enum InstrumentPanelsTierTwoMode
    {
        Accordion
    }

    public enum DoubleFormattingMode
    {
        DefaultFormatting,
        SignificantDigits,
        WriteOnlyFormatting
    }

    public enum MetricValueFormat
    {
        Metric
    }

    public enum StringControlType
    {
        TextBox
    }

    [Flags]
    public enum ViewModelAttributeOptions
    {
        CopyTextOption = 1
    }

    /// <summary>The panel's view of a double attribute.</summary>
    public interface IDoubleViewModelAttribute : IViewModelAttribute
    {
    }

    /// <summary>The feature toggles of the host's converters.</summary>
    public static class IFConvertersFeatureToggles
    {
        public static bool IsCustomBitfileSupportEnabled => new FeatureToggleValueCache("InstrumentFramework.Converters.FeatureToggle.CustomBitfileSupport").IsEnabled;
    }

    public static class PlotColors
    {
        private static readonly string[] _plotColors =
        {
            "#FF1F77B4", "#FFFF7F0E", "#FF2CA02C", "#FFD62728", "#FF9467BD", "#FF8C564B", "#FFE377C2", "#FF7F7F7F", "#FFBCBD22", "#FF17BECF"
        };

        /// <summary>The plot colors repeat after the last one.</summary>
        public static string GetPlotColorStringForIndex(int index) => _plotColors[index % _plotColors.Length];
    }

    public static class LongPath
    {
        public static string GetFileNameWithoutExtension(string path) => Path.GetFileNameWithoutExtension(path);
    }

    public static class AttributeDisplayInformationFactory
    {
        public static IAttributeDisplayInformation CreateChannelAttributeDisplayInformation(string name, string label, string value)
            => new AttributeDisplayInformation();

        private sealed record AttributeDisplayInformation : IAttributeDisplayInformation;
    }

    /// <summary>The help identifier of a visual.</summary>
    public static class HelpSourceExtensions
    {
        public static readonly DependencyProperty HelpSourceIdProperty =
            DependencyProperty.RegisterAttached("HelpSourceId", typeof(string), typeof(HelpSourceExtensions));

        public static void SetHelpSourceId(this FrameworkElement element, string helpSourceId) => element.SetValue(HelpSourceIdProperty, helpSourceId);
    }

    /// <summary>The RF panels' resources.</summary>
    public sealed class RFResources : ResourceDictionary
    {
        private static RFResources _instance;

        public static RFResources Instance => _instance ??= new RFResources();
    }

    /// <summary>A button of the host's shell.</summary>
    public class ShellButton : Button
    {
    }

    /// <summary>Where a command was invoked.</summary>
    public sealed class DocumentEditSite
    {
    }

    /// <summary>What a shell command is invoked with.</summary>
    public interface ICommandParameter
    {
    }

    /// <summary>A command of the host's shell.</summary>
    public interface ICommandEx : ICommand
    {
    }

    /// <summary>A shell command made of a handler and a can-execute check.</summary>
    public sealed class ShellRelayCommand : ICommandEx
    {
        private readonly Action<ICommandParameter, ICompositionHost, DocumentEditSite> _execute;
        private readonly Func<ICommandParameter, ICompositionHost, DocumentEditSite, bool> _canExecute;

        public ShellRelayCommand(Action<ICommandParameter, ICompositionHost, DocumentEditSite> execute,
                                 Func<ICommandParameter, ICompositionHost, DocumentEditSite, bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public string UIType { get; set; }

        public string UniqueId { get; set; }

        public string LabelTitle { get; set; }

        public bool CanExecute(object parameter) => _canExecute((ICommandParameter)parameter, null, null);

        public void Execute(object parameter) => _execute((ICommandParameter)parameter, null, null);
    }

    /// <summary>One choice of a choice command.</summary>
    public sealed class ChoiceCommandParameterChoice
    {
        public ChoiceCommandParameterChoice(object value, ImageSource image, string label)
        {
            Value = value;
            Image = image;
            Label = label;
        }

        public object Value { get; }

        public ImageSource Image { get; }

        public string Label { get; }
    }

    /// <summary>The choices of a choice command and the one chosen.</summary>
    public sealed class ChoiceCommandParameter : ICommandParameter
    {
        public object Chosen { get; set; }

        public IEnumerable<ChoiceCommandParameterChoice> Choices { get; set; } = Enumerable.Empty<ChoiceCommandParameterChoice>();
    }

    /// <summary>A menu item.</summary>
    public interface IMenuItem
    {
    }

    public interface IMenuBuilder
    {
        void AddMenu(IMenuItem menuItem);

        IDisposable AddMenuGroup(IMenuItem menuItem);
    }

    public sealed class MenuBuilder : IMenuBuilder
    {
        private readonly List<IMenuItem> _menuItems = new();

        public IEnumerable<IMenuItem> MenuItems => _menuItems;

        public void AddMenu(IMenuItem menuItem) => _menuItems.Add(menuItem);

        public IDisposable AddMenuGroup(IMenuItem menuItem)
        {
            _menuItems.Add(menuItem);
            return new MenuGroupScope();
        }

        private sealed class MenuGroupScope : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }

    public static class MenuItemFactory
    {
        public static IMenuItem CreateMenuItem(ICommand command, string label, double weight, object commandParameter) => new MenuItem();

        public static IMenuItem CreateMenuItem(string label, double weight) => new MenuItem();

        public static IMenuItem CreateSeparator(double weight) => new MenuItem();

        private sealed record MenuItem : IMenuItem;
    }

    /// <summary>The layout of a settings panel row.</summary>
    public sealed class SettingsPanelRowLayoutInformation
    {
        public SettingsPanelRowLayoutInformation(Style itemsControlStyle, IList<Style> cellStyles)
        {
            ItemsControlStyle = itemsControlStyle;
            CellStyles = cellStyles;
        }

        public Style ItemsControlStyle { get; }

        public IList<Style> CellStyles { get; }
    }

    public static class SettingsPanelDefaultRowLayoutInformation
    {
        /// <summary>A row of equal cells, one per attribute.</summary>
        public static SettingsPanelRowLayoutInformation GetRowTemplateForAttributeCount(int attributeCount)
            => new SettingsPanelRowLayoutInformation(null, Enumerable.Repeat<Style>(null, attributeCount).ToList());
    }

    /// <summary>Collects the view-model attributes of a settings panel.</summary>
    public sealed class SettingsPanelViewModelAttributeBuilder : ViewModelAttributeBuilder
    {
        public SettingsPanelViewModelAttributeBuilder(IAttributeUpdateStrategy attributeUpdater)
            : base(attributeUpdater)
        {
        }
    }

    /// <summary>The tier-two window of an instrument: its list items and how they are shown.</summary>
    public sealed class InstrumentPanelsTierTwoHostInformation
    {
        public InstrumentPanelsTierTwoHostInformation(IEnumerable<IInstrumentPanelsTierTwoListItem> listItems, InstrumentPanelsTierTwoMode mode, string displayName)
            : this(listItems, true, mode, displayName)
        {
        }

        public InstrumentPanelsTierTwoHostInformation(IEnumerable<IInstrumentPanelsTierTwoListItem> listItems, bool showItemTitles,
                                                      InstrumentPanelsTierTwoMode mode, string displayName)
        {
        }
    }

    /// <summary>A command a tier-two window offers beside its items.</summary>
    public sealed class InstrumentPanelsAuxiliaryTierTwoCommandSource
    {
    }

    /// <summary>The view model and view of a file path attribute.</summary>
    public class FilePathViewModel : BaseViewModel
    {
        private readonly IInstrumentViewModel _instrumentViewModel;
        private readonly IList<IViewModelAttributeActionList> _attributeActionLists = new List<IViewModelAttributeActionList>();

        public FilePathViewModel(IInstrumentViewModel instrumentViewModel, IFilePathAttribute filePathAttribute,
                                 IReadOnlyDictionary<string, string> supportedFileExtensions, WaveformFileType defaultFileType)
        {
            _instrumentViewModel = instrumentViewModel;
            FilePath = filePathAttribute.CreateStringViewModelAttribute(instrumentViewModel.Instrument);
            foreach (var actionList in FilePath.CreateViewModelAttributeActionLists())
            {
                _attributeActionLists.Add(actionList);
                instrumentViewModel.AddAttributeActionList(actionList);
            }
        }

        public IStringViewModelAttribute FilePath { get; }

        public void UnregisterAttributeActionLists()
        {
            foreach (var actionList in _attributeActionLists)
            {
                _instrumentViewModel.RemoveAttributeActionList(actionList);
            }
        }
    }

    public class FilePathView : UserControl
    {
        public FilePathView(FilePathViewModel viewModel, bool forTierTwo)
        {
            DataContext = viewModel;
            var textBox = new TextBox { IsReadOnly = true };
            textBox.SetBinding(TextBox.TextProperty, "FilePath.CurrentValueAsString");
            Content = textBox;
        }
    }

    /// <summary>The run button of an instrument's panel.</summary>
    public abstract class BaseRunButtonViewModel : BaseViewModel
    {
        private readonly IInstrumentViewModel _instrumentViewModel;

        protected BaseRunButtonViewModel(IInstrumentViewModel instrumentViewModel)
        {
            _instrumentViewModel = instrumentViewModel;
        }

        /// <summary>The instrument can start, or stop when it runs.</summary>
        protected bool CanExecuteRunCommand(object canExecuteParameter)
            => _instrumentViewModel.Instrument.CanStartInstrument || _instrumentViewModel.Instrument.CanStopInstrument;
    }

    /// <summary>
    /// The view model of an instrument's panels: it runs the attribute action lists of the attributes
    /// each update changes.
    /// </summary>
    public abstract class BaseInstrumentPanelsInstrumentViewModel : BaseViewModel, IInstrumentViewModel
    {
        private readonly List<IViewModelAttributeActionList> _attributeActionLists = new();

        protected BaseInstrumentPanelsInstrumentViewModel(IInstrument instrument, ICompositionHost host)
        {
            Instrument = instrument;
            Host = host;
            instrument.AttributesChanged += attributes => OnChangeAttributes(instrument, attributes);
        }

        public IInstrument Instrument { get; }

        public ICompositionHost Host { get; }

        public bool CanStartInstrument => Instrument.CanStartInstrument;

        public virtual IEnumerable<NotificationType> NonDismissibleNotificationTypes => new[] { NotificationType.Error };

        public abstract bool CanCapture { get; }

        public abstract bool SupportsCapture { get; }

        public abstract string HeaderTitle { get; }

        public abstract string HeaderSubtitle { get; }

        public abstract InstrumentNotificationPresentationType InstrumentNotificationPresentationType { get; }

        public abstract IEnumerable<IChannel> ChannelsForHeaderSubtitle { get; }

        public abstract string UnlocalizedInstrumentName { get; }

        public abstract bool ShowScrollableRegionSeparator { get; }

        protected IPinMapService PinMapService => ((IQueryService)Instrument).PinMapService;

        /// <summary>Without a pin map there are no sites to name.</summary>
        protected string SitesForHeaderSubtitle => string.Empty;

        public void AddAttributeActionList(IViewModelAttributeActionList attributeActionList) => _attributeActionLists.Add(attributeActionList);

        public void RemoveAttributeActionList(IViewModelAttributeActionList attributeActionList) => _attributeActionLists.Remove(attributeActionList);

        /// <summary>This host never finishes with a view model, so it tells no observer.</summary>
        public void AddFinalizeObserver(IFinalizeViewModelObserver observer)
        {
        }

        /// <summary>This host tells no observer of state changes, so it keeps none.</summary>
        public void AddStateObserver(object observer)
        {
        }

        public virtual void OnChangeAttributes(IInstrument instrument, IReadOnlyCollection<IAttribute> attributes)
        {
            foreach (var actionList in _attributeActionLists.ToList())
            {
                actionList.OnAttributesChanged(attributes);
            }
        }

        public abstract IInstrumentView CreateVisualizationView();

        public abstract IEnumerable<IAttribute> GetAttributesCausingTierTwoClear();

        public abstract double GetLargePanelMinimumHeight();

        public abstract IEnumerable<IAttribute> GetAttributesCausingMinimumHeightChange();

        public abstract IEnumerable<IViewModelAttribute> CreateNonScrollableSettingsPanelViewModelAttributes();

        public abstract IEnumerable<IViewModelAttribute> CreateSettingsPanelViewModelAttributes();

        public abstract IReadOnlyDictionary<string, InstrumentPanelsTierTwoHostInformation> CollectTierTwoInformation();

        public abstract IEnumerable<InstrumentPanelsAuxiliaryTierTwoCommandSource> CollectAuxiliaryTierTwoCommandSources();

        public abstract FrameworkElement CreateHeaderPanelCustomSection();

        /// <summary>The given content alone: this host adds no device names to the header subtitle.</summary>
        protected string GetHeaderSubtitle(string customContent, IInstrument instrument) => customContent;

        protected string BuildDeviceInformationDisplayString(DeviceIdentifier deviceIdentifier, IInstrument instrument) => deviceIdentifier.Name;

        protected bool CanExecuteCalibrationCommand(IDeviceInformation deviceInformation)
            => deviceInformation.DevicePresence == DevicePresence.Available && !Instrument.IsRunning;

        /// <summary>The device's calibration history is the host's; this host keeps none, so the command cannot execute.</summary>
        protected ICommand GetHardwareCalibrationCommand(IDeviceInformation deviceInformation) => new RelayCommand(_ => { }, _ => false);

        protected abstract IEnumerable<IMenuItem> CollectInstrumentSpecificContextMenuItems(object commandParameter);

        protected abstract IEnumerable<IMenuItem> CollectInstrumentSpecificDynamicMenuItems(object commandParameter);

        protected abstract void AddDeviceSpecificCalibrationMenu(IDeviceInformation deviceInformation, IMenuBuilder builder, ref double previousWeight);

        protected abstract IEnumerable<IAttribute> GetAttributesCausingLayoutChange();

        protected abstract void AddSettingsPanelViewModelAttributesForChannelForPinAware(ISettingsPanelViewModelAttributeBuilder builder, IChannel channel, bool showBlockSeparator);

        protected abstract IEnumerable<IDeviceInformation> GetMatchingDeviceInformation(IDeviceManager deviceManager, IDeviceInformation originalDeviceInformation);
    }
}
