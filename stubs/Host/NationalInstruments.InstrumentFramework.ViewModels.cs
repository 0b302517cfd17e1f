// Stand-in for the instrument host framework's view-model attributes (namespace NationalInstruments.InstrumentFramework):
// only the members the RF signal generator plug-in calls, overrides or passes on.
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
    }

    /// <summary>The panel's view of one attribute.</summary>
    public interface IViewModelAttribute
    {
        IAttribute Attribute { get; }

        string Label { get; }
    }

    /// <summary>A view model attribute that holds others.</summary>
    public interface IGroupViewModelAttribute : IViewModelAttribute
    {
    }

    /// <summary>Makes the panel's view of an attribute.</summary>
    public interface IViewModelAttributeFactory
    {
        IViewModelAttribute CreateViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent);
    }

    public interface IBooleanViewModelAttributeFactory
    {
    }

    public interface IDoubleViewModelAttributeFactory
    {
    }

    public interface IIntegerViewModelAttributeFactory
    {
    }

    public interface IStringViewModelAttributeFactory
    {
    }

    public interface IColorViewModelAttributeFactory
    {
    }

    public interface IEnumViewModelAttributeFactory
    {
    }

    public interface IKeyedEnumViewModelAttributeFactory
    {
    }

    public interface IPlotThicknessViewModelAttributeFactory
    {
    }

    /// <summary>The plain view of one attribute: the attribute, its label and where edits go.</summary>
    public class ViewModelAttribute : IViewModelAttribute
    {
        public ViewModelAttribute(IAttribute attribute, IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent, string label)
        {
            Attribute = attribute;
            AttributeUpdateStrategy = attributeUpdateStrategy;
            Parent = parent;
            Label = label;
        }

        public IAttribute Attribute { get; }

        public IAttributeUpdateStrategy AttributeUpdateStrategy { get; }

        public IGroupViewModelAttribute Parent { get; }

        public string Label { get; }
    }
}
