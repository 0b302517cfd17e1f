// Stand-in for the instrument host framework's panel building blocks (namespace NationalInstruments.InstrumentFramework):
// view models, commands and the builders that collect a panel's view-model attributes. Only the members the
// RF signal generator plug-in calls, overrides or passes on.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using NationalInstruments.InstrumentFramework.Controls;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>Tells bindings which property changed.</summary>
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>A command made of a handler and a can-execute check.</summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _commandExecutionHandler;
        private readonly Predicate<object> _canExecute;

        public RelayCommand(Action<object> commandExecutionHandler, Predicate<object> canExecute)
        {
            _commandExecutionHandler = commandExecutionHandler;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => _canExecute(parameter);

        public void Execute(object parameter) => _commandExecutionHandler(parameter);
    }

    /// <summary>The view model of an instrument's panel.</summary>
    public interface IInstrumentViewModel
    {
        IInstrument Instrument { get; }

        void AddAttributeActionList(IViewModelAttributeActionList attributeActionList);

        void RemoveAttributeActionList(IViewModelAttributeActionList attributeActionList);
    }

    /// <summary>Told when a view model is finished with.</summary>
    public interface IFinalizeViewModelObserver
    {
    }

    /// <summary>An instrument's visualization.</summary>
    public interface IInstrumentView
    {
        IInstrumentViewModel InstrumentViewModel { get; }
    }

    /// <summary>The view model of an instrument's header.</summary>
    public abstract class BaseInstrumentHeaderViewModel : BaseViewModel
    {
        protected BaseInstrumentHeaderViewModel(IInstrumentViewModel instrumentViewModel)
        {
            InstrumentViewModel = instrumentViewModel;
        }

        public IInstrumentViewModel InstrumentViewModel { get; }
    }

    /// <summary>Makes the view-model attributes of a panel when the panel is shown.</summary>
    public delegate IEnumerable<IViewModelAttribute> ViewModelAttributeListCreatorDelegate();

    /// <summary>An item of a tier-two list.</summary>
    public interface IInstrumentPanelsTierTwoListItem
    {
    }

    public static class InstrumentPanelsTierTwoListItemFactory
    {
        public static IInstrumentPanelsTierTwoListItem CreateInstrumentPanelsTierTwoListItem(string title, string identifier,
                                                                                           ViewModelAttributeListCreatorDelegate viewModelAttributeListCreator)
            => new TierTwoListItem();

        private sealed class TierTwoListItem : IInstrumentPanelsTierTwoListItem
        {
        }
    }

    public static class SettingsPanelGroupTierTwoInformationFactory
    {
        public static ISettingsPanelGroupTierTwoInformation CreateSettingsPanelTierTwoInformation(string tierTwoWindowIdentifier, string tierTwoItemIdentifier, IHelpSource helpSource)
            => new TierTwoInformation();

        private sealed record TierTwoInformation : ISettingsPanelGroupTierTwoInformation;
    }

    /// <summary>Collects view-model attributes; groups and rows are scopes that close when disposed.</summary>
    public interface IViewModelAttributeBuilder
    {
        IAttributeUpdateStrategy AttributeUpdater { get; }

        IGroupViewModelAttribute Parent { get; }

        void AddItem(IViewModelAttribute viewModelAttribute);

        /// <summary>An attribute with a check box that makes it automatic.</summary>
        void AddAutoBooleanCompositeItem(IViewModelAttribute primaryViewModelAttribute, IBooleanAttribute autoAttribute);

        void AddCustomItem(CustomVisualFactory customVisualFactory);

        void AddCustomItem(CustomVisualFactory customVisualFactory, GridLength height);
    }

    public interface ISettingsPanelViewModelAttributeBuilder : IViewModelAttributeBuilder
    {
        IDisposable AddSection(string title, ISettingsPanelGroupTierTwoInformation tierTwoInformation);

        IDisposable AddSection(string title, ISettingsPanelGroupTierTwoInformation tierTwoInformation, CustomVisualFactory headerFactory);

        IDisposable AddRow();

        IDisposable AddRow(Converters.SettingsPanelRowLayoutInformation rowLayoutInformation);
    }

    public interface ITierTwoViewModelAttributeBuilder : IViewModelAttributeBuilder
    {
        IDisposable AddGroup(string title);

        void AddHeading(string title);
    }

    /// <summary>
    /// Collects the view-model attributes of a panel in order; a section, group, row or heading is an
    /// item of its own, titled. The items added inside one are not kept, as nothing reads them.
    /// </summary>
    public class ViewModelAttributeBuilder : ISettingsPanelViewModelAttributeBuilder, ITierTwoViewModelAttributeBuilder
    {
        private readonly List<IViewModelAttribute> _viewModelAttributes = new();
        private readonly Stack<PanelGroup> _groups = new();

        public ViewModelAttributeBuilder(IAttributeUpdateStrategy attributeUpdater)
        {
            AttributeUpdater = attributeUpdater;
        }

        public IAttributeUpdateStrategy AttributeUpdater { get; }

        public IGroupViewModelAttribute Parent => _groups.Count == 0 ? null : _groups.Peek();

        public IEnumerable<IViewModelAttribute> ViewModelAttributes => _viewModelAttributes;

        public void AddItem(IViewModelAttribute viewModelAttribute)
        {
            if (_groups.Count == 0)
            {
                _viewModelAttributes.Add(viewModelAttribute);
            }
        }

        public void AddAutoBooleanCompositeItem(IViewModelAttribute primaryViewModelAttribute, IBooleanAttribute autoAttribute)
        {
            using (Open(primaryViewModelAttribute.Label))
            {
                AddItem(primaryViewModelAttribute);
                AddItem(((Attribute<bool>)autoAttribute).CreateViewModelAttribute(AttributeUpdater, Parent));
            }
        }

        public void AddCustomItem(CustomVisualFactory customVisualFactory) => AddItem(new CustomVisualItem());

        public void AddCustomItem(CustomVisualFactory customVisualFactory, GridLength height) => AddItem(new CustomVisualItem());

        public IDisposable AddBlock() => Open(string.Empty);

        public IDisposable AddSection(string title, ISettingsPanelGroupTierTwoInformation tierTwoInformation) => Open(title);

        public IDisposable AddSection(string title, ISettingsPanelGroupTierTwoInformation tierTwoInformation, CustomVisualFactory headerFactory) => Open(title);

        public IDisposable AddRow() => Open(string.Empty);

        public IDisposable AddRow(Converters.SettingsPanelRowLayoutInformation rowLayoutInformation) => Open(string.Empty);

        public IDisposable AddGroup(string title) => Open(title);

        public void AddHeading(string title) => AddItem(new PanelGroup(title));

        private IDisposable Open(string title)
        {
            var group = new PanelGroup(title);
            AddItem(group);
            _groups.Push(group);
            return new Scope(() => _groups.Pop());
        }

        /// <summary>A titled item: a section, group, row or heading.</summary>
        public sealed class PanelGroup : IGroupViewModelAttribute
        {
            public PanelGroup(string label)
            {
                Label = label;
            }

            public IAttribute Attribute => null;

            public string Label { get; }

            public Core.AttributeAccess Access => Core.AttributeAccess.ReadOnly;

            public IEnumerable<IViewModelAttributeActionList> CreateViewModelAttributeActionLists() => Array.Empty<IViewModelAttributeActionList>();
        }

        /// <summary>A visual the panel makes when it shows the item.</summary>
        public sealed class CustomVisualItem : IViewModelAttribute
        {
            public IAttribute Attribute => null;

            public string Label => string.Empty;

            public Core.AttributeAccess Access => Core.AttributeAccess.ReadOnly;

            public IEnumerable<IViewModelAttributeActionList> CreateViewModelAttributeActionLists() => Array.Empty<IViewModelAttributeActionList>();
        }

        private sealed class Scope : IDisposable
        {
            private Action _close;

            public Scope(Action close)
            {
                _close = close;
            }

            public void Dispose()
            {
                _close?.Invoke();
                _close = null;
            }
        }
    }

    /// <summary>Collects the view-model attributes of a tier-two list item.</summary>
    public sealed class TierTwoViewModelAttributeBuilder : ViewModelAttributeBuilder
    {
        public TierTwoViewModelAttributeBuilder(IAttributeUpdateStrategy attributeUpdater)
            : base(attributeUpdater)
        {
        }
    }
}
