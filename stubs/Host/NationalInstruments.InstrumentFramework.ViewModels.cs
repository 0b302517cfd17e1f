// Stand-in for the instrument host framework's view-model attributes (namespace NationalInstruments.InstrumentFramework):
// only the members the RF signal generator plug-in calls, overrides or passes on.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.Converters;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>How an enum attribute is shown.</summary>
    public enum EnumControlType
    {
        ChosenControl,
        ComboBox,
        IntegerElementList,
        MultiChoice,
        RadioButton,
        Toggle
    }

    /// <summary>Writes a view model's edits back to its attribute.</summary>
    public interface IAttributeUpdateStrategy
    {
        void UpdateHardwareWithAction(UpdateAction updateAction);
    }

    /// <summary>The panel's view of one attribute.</summary>
    public interface IViewModelAttribute
    {
        IAttribute Attribute { get; }

        string Label { get; }

        AttributeAccess Access { get; }

        IEnumerable<IViewModelAttributeActionList> CreateViewModelAttributeActionLists();
    }

    /// <summary>A view model attribute that holds others.</summary>
    public interface IGroupViewModelAttribute : IViewModelAttribute
    {
    }

    public interface IEnumViewModelAttribute : IViewModelAttribute
    {
        string CurrentValueAsString { get; set; }

        IEnumerable<IEnumValueInformation> SupportedValuesAndInformation { get; }
    }

    public interface IBooleanViewModelAttribute : IViewModelAttribute
    {
    }

    /// <summary>Makes the panel's view of an attribute.</summary>
    public interface IViewModelAttributeFactory
    {
        IViewModelAttribute CreateViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent);
    }

    public interface IBooleanViewModelAttributeFactory
    {
        IBooleanViewModelAttribute CreateBooleanViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy);
    }

    public interface IDoubleViewModelAttributeFactory
    {
        IDoubleViewModelAttribute CreateDoubleViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy);

        IDoubleViewModelAttribute CreateReadOnlyDoubleViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent, string label);
    }

    public interface IIntegerViewModelAttributeFactory
    {
    }

    public interface IStringViewModelAttributeFactory
    {
        IStringViewModelAttribute CreateStringViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy);

        IStringViewModelAttribute CreateReadOnlyStringViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent,
                                                                          string label, StringControlType controlType, ViewModelAttributeOptions options);
    }

    public interface IColorViewModelAttributeFactory
    {
    }

    public interface IEnumViewModelAttributeFactory
    {
        IEnumViewModelAttribute CreateEnumViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy);

        IEnumViewModelAttribute CreateEnumViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent,
                                                             string label, EnumControlType controlType);

        IEnumViewModelAttribute CreateReadOnlyEnumViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy);

        IEnumViewModelAttribute CreateReadOnlyEnumViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent, string label);
    }

    public interface IKeyedEnumViewModelAttributeFactory
    {
    }

    public interface IPlotThicknessViewModelAttributeFactory
    {
    }

    /// <summary>
    /// The plain view of one attribute: its label, its value as text (for an enum, the text of a
    /// supported value), and edits that go to the instrument as update actions.
    /// </summary>
    public class ViewModelAttribute<T> : IEnumViewModelAttribute, IBooleanViewModelAttribute, IDoubleViewModelAttribute, IStringViewModelAttribute, IGroupViewModelAttribute
    {
        private readonly Attribute<T> _attribute;
        private readonly IAttributeUpdateStrategy _attributeUpdateStrategy;
        private readonly bool _readOnly;

        public ViewModelAttribute(Attribute<T> attribute, IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent, string label, bool readOnly = false)
        {
            _attribute = attribute;
            _attributeUpdateStrategy = attributeUpdateStrategy;
            _readOnly = readOnly;
            Parent = parent;
            Label = label;
        }

        public IAttribute Attribute => _attribute;

        public IGroupViewModelAttribute Parent { get; }

        public string Label { get; }

        public AttributeAccess Access => _readOnly ? AttributeAccess.ReadOnly : _attribute.Access;

        public string CurrentValueAsString
        {
            get => _attribute.CurrentValueAsString;
            set
            {
                var chosen = _attribute is IEnumAttribute<T> enumAttribute
                    ? enumAttribute.SupportedEnumValueInformationPairs.First(pair => pair.Value.ValueAsString == value).Key
                    : (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
                _attributeUpdateStrategy.UpdateHardwareWithAction(_attribute.CreateUpdateAction(chosen));
            }
        }

        public IEnumerable<IEnumValueInformation> SupportedValuesAndInformation
            => _attribute is IEnumAttribute<T> enumAttribute ? enumAttribute.SupportedEnumValueInformationPairs.Values : Enumerable.Empty<IEnumValueInformation>();

        /// <summary>The view model's properties follow the attribute.</summary>
        public IEnumerable<IViewModelAttributeActionList> CreateViewModelAttributeActionLists()
        {
            var actionList = AttributeActionListFactory.CreateViewModelAttributeActionList(propertyName => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)));
            actionList.AddMany(_attribute, nameof(CurrentValueAsString), nameof(Access));
            return new[] { actionList };
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>What a view model does when attributes change.</summary>
    public interface IViewModelAttributeActionList
    {
        void Add(IAttribute attribute, Action action);

        void Add(IViewModelAttribute viewModelAttribute, Action action);

        void Add<TProperty>(IAttribute attribute, Expression<Func<TProperty>> property);

        void AddMany(IAttribute attribute, params string[] propertyNames);

        void AddMany(IViewModelAttribute viewModelAttribute, params string[] propertyNames);

        /// <summary>Runs the actions of the attributes among those changed.</summary>
        void OnAttributesChanged(IEnumerable<IAttribute> changedAttributes);
    }

    public static class AttributeActionListFactory
    {
        public static IViewModelAttributeActionList CreateViewModelAttributeActionList(Action<string> notifyPropertyChanged)
            => new ViewModelAttributeActionList(notifyPropertyChanged);

        private sealed class ViewModelAttributeActionList : IViewModelAttributeActionList
        {
            private readonly Action<string> _notifyPropertyChanged;
            private readonly List<(IAttribute Attribute, Action Action)> _actions = new();

            public ViewModelAttributeActionList(Action<string> notifyPropertyChanged)
            {
                _notifyPropertyChanged = notifyPropertyChanged;
            }

            public void Add(IAttribute attribute, Action action) => _actions.Add((attribute, action));

            public void Add(IViewModelAttribute viewModelAttribute, Action action) => Add(viewModelAttribute.Attribute, action);

            public void Add<TProperty>(IAttribute attribute, Expression<Func<TProperty>> property)
                => AddMany(attribute, ((MemberExpression)property.Body).Member.Name);

            public void AddMany(IAttribute attribute, params string[] propertyNames)
            {
                foreach (var propertyName in propertyNames)
                {
                    Add(attribute, () => _notifyPropertyChanged(propertyName));
                }
            }

            public void AddMany(IViewModelAttribute viewModelAttribute, params string[] propertyNames) => AddMany(viewModelAttribute.Attribute, propertyNames);

            public void OnAttributesChanged(IEnumerable<IAttribute> changedAttributes)
            {
                var changed = changedAttributes.ToList();
                foreach (var (attribute, action) in _actions.Where(entry => changed.Contains(entry.Attribute)).ToList())
                {
                    action();
                }
            }
        }
    }
}
