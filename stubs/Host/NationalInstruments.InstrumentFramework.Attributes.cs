// Stand-in for the instrument host framework's attribute model (namespace NationalInstruments.InstrumentFramework):
// only the members the RF signal generator plug-in calls, overrides or passes on.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.Specifications.Internal;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>When an attribute is read-only.</summary>
    public enum AttributeAccessBehavior
    {
        AlwaysReadWrite,
        AlwaysReadOnly,
        MonitorModeReadOnly,
        MonitorModeOrInactiveInControllerModeReadOnly
    }

    /// <summary>Access changes laid over an attribute's access behavior.</summary>
    public enum AttributeAccessModifier
    {
        Disabled,
        UserAuthored
    }

    /// <summary>How a change of an attribute reaches the hardware.</summary>
    [Flags]
    public enum UpdateBehavior
    {
        None = 0,
        Immediate = 1 << 0,
        ApplyCommit = 1 << 1,
        OnPropertyChanged = 1 << 2,
        OnSet = 1 << 3,
        SearchRequired = 1 << 4,
        SearchAndDownloadAll = 1 << 5,
        RestartRequired = 1 << 6,
        CommitRequired = 1 << 7,
        AlwaysAppliesImmediately = 1 << 8,
        StoppedAcquisitionWriteAllowed = 1 << 9,
        StoppedAcquisitionWriteRequired = 1 << 10,
        DeviceSideAlteration = 1 << 11,
        ExternallyModified = 1 << 12,
        Manual = 1 << 13,
        AttributeWritesOnly = 1 << 14,
        ConfigurationOnly = 1 << 15,
        ConfigureOnly = 1 << 16,
        DriverWrite = 1 << 17,
        FastUpdateRequired = 1 << 18,
        FireAndForget = 1 << 19,
        LayoutChange = 1 << 20
    }

    /// <summary>Where the help for an attribute is found.</summary>
    public interface IHelpSource
    {
        string Identifier { get; }
    }

    /// <summary>A help identifier.</summary>
    public sealed class HelpSource : IHelpSource
    {
        public HelpSource()
            : this(string.Empty)
        {
        }

        public HelpSource(string identifier)
        {
            Identifier = identifier;
        }

        public string Identifier { get; }
    }

    /// <summary>A value of an instrument with its access and update behavior.</summary>
    public interface IAttribute
    {
        string Label { get; }

        bool Available { get; }

        bool Changed { get; }

        IHelpSource HelpSource { get; }

        /// <summary>Read-only when its behavior is always read-only or a modifier disables it.</summary>
        AttributeAccess Access { get; }

        void MarkAvailable();

        void MarkNotAvailable();

        void AddAccessModifier(AttributeAccessModifier modifier);

        void RemoveAccessModifier(AttributeAccessModifier modifier);

        void MarkClean();

        /// <summary>Marks the attribute changed without changing its value.</summary>
        void MarkDirty();
    }

    /// <summary>Saving and restoring an attribute's value.</summary>
    public interface IAttributeExchange
    {
        JToken ExportValue();

        void ImportValue(JToken value);
    }

    /// <summary>Makes the update action that sets an attribute to a value.</summary>
    public interface IUpdateActionFactory
    {
        UpdateAction CreateUpdateAction(object value, Action completed = null);
    }

    /// <summary>An attribute backed by the instrument driver.</summary>
    public interface IDriverAttribute : IAttribute
    {
        IDriverAttribute Duplicate();

        void Configure(IDriverOperations driverOperations, IChannelParameters channelParameters);

        void Query(IDriverOperations driverOperations, IChannelParameters channelParameters);
    }

    public interface IBooleanAttribute : IAttribute
    {
        bool CurrentValue { get; set; }
    }

    public interface IDoubleAttribute : IAttribute
    {
        double CurrentValue { get; set; }

        DoubleValueFormatter ValueFormatter { get; }

        void UpdateFormatting(DoubleFormattingMode formattingMode, int digits);
    }

    public interface IIntegerAttribute : IAttribute
    {
        long CurrentValue { get; set; }
    }

    public interface IStringAttribute : IAttribute
    {
        string CurrentValue { get; set; }
    }

    public interface IEnumAttribute<TEnumType> : IAttribute
    {
        TEnumType CurrentValue { get; set; }

        string CurrentValueAsString { get; }

        void UpdateSupportedEnumValuePairsAndValue(IDictionary<TEnumType, string> supportedEnumValuePairs, TEnumType value);

        IEnumAttribute<TEnumType> Duplicate();

        IDictionary<TEnumType, IEnumValueInformation> SupportedEnumValueInformationPairs { get; }

        void UpdateSupportedEnumValueInformationPairs(IDictionary<TEnumType, IEnumValueInformation> supportedEnumValueInformationPairs);

        void UpdateSupportedEnumValueInformationPairsAndValue(IDictionary<TEnumType, IEnumValueInformation> supportedEnumValueInformationPairs, TEnumType value);
    }

    /// <summary>A file path kept by the panel.</summary>
    public interface IFilePathAttribute : IStringAttribute, IStringViewModelAttributeFactory
    {
        void UpdateFilePathInformationAttribute(bool updateFileName, bool updateFileExists);

        /// <summary>Asks the user for a file and takes its path.</summary>
        void LoadFile(IStringViewModelAttribute filePathViewModelAttribute, IReadOnlyDictionary<string, string> supportedFileExtensions, WaveformFileType defaultFileType);

        IFilePathAttribute Duplicate();
    }

    /// <summary>How one value of an enum attribute is shown.</summary>
    public interface IEnumValueInformation
    {
        bool Enabled { get; }

        string ValueAsString { get; }
    }

    /// <summary>Converts an attribute's model value to the driver's value and back.</summary>
    public interface IDriverValueConverter<TModelType, TDriverType>
    {
        bool ContainsModelValue(TModelType modelValue);

        TDriverType ConvertValueToDriver(TModelType modelValue);

        TModelType ConvertValueFromDriver(TDriverType driverValue);

        TModelType ConvertValueFromDriver(TDriverType driverValue, TModelType valueIfUnknown);

        IDriverValueConverter<TModelType, TDriverType> Duplicate();
    }

    /// <summary>
    /// The value, availability, label and change state every attribute keeps.
    /// </summary>
    public abstract class Attribute<T> : IAttribute, IAttributeExchange, IUpdateActionFactory, IViewModelAttributeFactory,
        IEnumViewModelAttributeFactory, IBooleanViewModelAttributeFactory, IDoubleViewModelAttributeFactory, IStringViewModelAttributeFactory
    {
        private readonly HashSet<AttributeAccessModifier> _accessModifiers;
        private T _currentValue;

        protected Attribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, T value)
        {
            AccessBehavior = accessBehavior;
            UpdateBehavior = updateBehavior;
            HelpSource = helpSource;
            _currentValue = value;
            _accessModifiers = new HashSet<AttributeAccessModifier>();
            Available = true;
        }

        protected Attribute(Attribute<T> that)
        {
            AccessBehavior = that.AccessBehavior;
            UpdateBehavior = that.UpdateBehavior;
            HelpSource = that.HelpSource;
            _currentValue = that._currentValue;
            _accessModifiers = new HashSet<AttributeAccessModifier>(that._accessModifiers);
            Available = that.Available;
            Label = that.Label;
            Changed = that.Changed;
        }

        public string Label { get; set; } = string.Empty;

        public bool Available { get; private set; }

        public bool Changed { get; private set; }

        public AttributeAccessBehavior AccessBehavior { get; }

        public UpdateBehavior UpdateBehavior { get; }

        public IHelpSource HelpSource { get; }

        public AttributeAccess Access
            => AccessBehavior == AttributeAccessBehavior.AlwaysReadOnly || _accessModifiers.Contains(AttributeAccessModifier.Disabled)
                ? AttributeAccess.ReadOnly
                : AttributeAccess.ReadWrite;

        /// <summary>The value as the panel shows it.</summary>
        public virtual string CurrentValueAsString => Convert.ToString(CurrentValue, System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>Setting a different value marks the attribute changed.</summary>
        public virtual T CurrentValue
        {
            get => _currentValue;
            set
            {
                if (!EqualityComparer<T>.Default.Equals(_currentValue, value))
                {
                    _currentValue = value;
                    Changed = true;
                }
            }
        }

        public void ForceCurrentValue(T value)
        {
            _currentValue = value;
            Changed = true;
        }

        public void MarkClean() => Changed = false;

        public void MarkDirty() => Changed = true;

        public void MarkAvailable() => Available = true;

        public void MarkNotAvailable() => Available = false;

        public void AddAccessModifier(AttributeAccessModifier modifier) => _accessModifiers.Add(modifier);

        public void RemoveAccessModifier(AttributeAccessModifier modifier) => _accessModifiers.Remove(modifier);

        public virtual IViewModelAttribute CreateViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent)
            => new ViewModelAttribute<T>(this, attributeUpdateStrategy, parent, Label);

        public IEnumViewModelAttribute CreateEnumViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy)
            => new ViewModelAttribute<T>(this, attributeUpdateStrategy, null, Label);

        public IEnumViewModelAttribute CreateEnumViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent,
                                                                    string label, EnumControlType controlType)
            => new ViewModelAttribute<T>(this, attributeUpdateStrategy, parent, label);

        public IEnumViewModelAttribute CreateReadOnlyEnumViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy)
            => new ViewModelAttribute<T>(this, attributeUpdateStrategy, null, Label, readOnly: true);

        public IEnumViewModelAttribute CreateReadOnlyEnumViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent, string label)
            => new ViewModelAttribute<T>(this, attributeUpdateStrategy, parent, label, readOnly: true);

        public IBooleanViewModelAttribute CreateBooleanViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy)
            => new ViewModelAttribute<T>(this, attributeUpdateStrategy, null, Label);

        public IDoubleViewModelAttribute CreateDoubleViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy)
            => new ViewModelAttribute<T>(this, attributeUpdateStrategy, null, Label);

        public IDoubleViewModelAttribute CreateReadOnlyDoubleViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent, string label)
            => new ViewModelAttribute<T>(this, attributeUpdateStrategy, parent, label, readOnly: true);

        public IStringViewModelAttribute CreateStringViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy)
            => new ViewModelAttribute<T>(this, attributeUpdateStrategy, null, Label);

        public IStringViewModelAttribute CreateReadOnlyStringViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent,
                                                                                 string label, StringControlType controlType, ViewModelAttributeOptions options)
            => new ViewModelAttribute<T>(this, attributeUpdateStrategy, parent, label, readOnly: true);

        /// <summary>The action sets the value; the update then writes what changed.</summary>
        public UpdateAction CreateUpdateAction(object value, Action completed = null)
            => new UpdateAction(
                () =>
                {
                    CurrentValue = (T)value;
                    completed?.Invoke();
                },
                UpdateBehavior);

        public JToken ExportValue() => JToken.FromObject(CurrentValue);

        public void ImportValue(JToken value) => CurrentValue = value.ToObject<T>();
    }

    public class BooleanAttribute : Attribute<bool>, IBooleanAttribute
    {
        public BooleanAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, bool value,
                                string trueValueAsString, string falseValueAsString)
            : base(accessBehavior, updateBehavior, helpSource, value)
        {
        }

        protected BooleanAttribute(BooleanAttribute that)
            : base(that)
        {
        }
    }

    public class DoubleAttribute : Attribute<double>, IDoubleAttribute
    {
        public DoubleAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource,
                               double minimum, double maximum, double value, double interval, DoubleValueFormatter valueFormatter)
            : base(accessBehavior, updateBehavior, helpSource, value)
        {
            ValueFormatter = valueFormatter;
        }

        protected DoubleAttribute(DoubleAttribute that)
            : base(that)
        {
            ValueFormatter = that.ValueFormatter;
        }

        public DoubleValueFormatter ValueFormatter { get; }

        /// <summary>The units the value is shown with.</summary>
        public IUnits Units
        {
            get => ValueFormatter.Units;
            set => ValueFormatter.Units = value;
        }

        /// <summary>Nothing here shows the value, so the formatting is not kept.</summary>
        public void UpdateFormatting(DoubleFormattingMode formattingMode, int digits)
        {
        }

        /// <summary>Nothing here steps the value, so there is no interval to update.</summary>
        public void UpdateIntervalBasedOnCurrentValue()
        {
        }

        protected IViewModelAttribute CreateDoubleViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent,
                                                                     string label, NumericTextBoxInteractionModes interactionModes)
            => new ViewModelAttribute<double>(this, attributeUpdateStrategy, parent, label);
    }

    public class IntegerAttribute : Attribute<long>, IIntegerAttribute
    {
        public IntegerAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource,
                                long minimum, long maximum, long value, long interval, INumericValueFormatter valueFormatter)
            : base(accessBehavior, updateBehavior, helpSource, value)
        {
        }

        protected IntegerAttribute(IntegerAttribute that)
            : base(that)
        {
        }
    }

    public class StringAttribute : Attribute<string>, IStringAttribute
    {
        public StringAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, string value)
            : base(accessBehavior, updateBehavior, helpSource, value)
        {
        }

        protected StringAttribute(StringAttribute that)
            : base(that)
        {
        }
    }

    /// <summary>A file path the panel keeps; it is not written to a driver.</summary>
    public class FilePathAttribute : StringAttribute, IFilePathAttribute
    {
        public FilePathAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource, string value)
            : base(accessBehavior, updateBehavior, helpSource, value)
        {
        }

        private FilePathAttribute(FilePathAttribute that)
            : base(that)
        {
        }

        public IFilePathAttribute Duplicate() => new FilePathAttribute(this);

        /// <summary>Nothing here reads the file's name or presence, so there is nothing to update.</summary>
        public void UpdateFilePathInformationAttribute(bool updateFileName, bool updateFileExists)
        {
        }

        /// <summary>The path comes from the file dialog; a cancelled dialog leaves the path as it is.</summary>
        public void LoadFile(IStringViewModelAttribute filePathViewModelAttribute, IReadOnlyDictionary<string, string> supportedFileExtensions, WaveformFileType defaultFileType)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = string.Join("|", supportedFileExtensions.Select(extension => extension.Key + "|" + extension.Value)),
                DefaultExt = defaultFileType.ToString().ToLowerInvariant()
            };
            if (dialog.ShowDialog() == true)
            {
                CurrentValue = dialog.FileName;
            }
        }
    }

    public class EnumAttribute<TEnumType> : Attribute<TEnumType>, IEnumAttribute<TEnumType>
    {
        public EnumAttribute(AttributeAccessBehavior accessBehavior, UpdateBehavior updateBehavior, IHelpSource helpSource,
                             IDictionary<TEnumType, IEnumValueInformation> supportedEnumValuePairs, TEnumType value, bool acceptsUserInput)
            : base(accessBehavior, updateBehavior, helpSource, value)
        {
            SupportedEnumValueInformationPairs = supportedEnumValuePairs;
        }

        protected EnumAttribute(EnumAttribute<TEnumType> that)
            : base(that)
        {
            SupportedEnumValueInformationPairs = new Dictionary<TEnumType, IEnumValueInformation>(that.SupportedEnumValueInformationPairs);
        }

        public IDictionary<TEnumType, IEnumValueInformation> SupportedEnumValueInformationPairs { get; private set; }

        public IEnumAttribute<TEnumType> Duplicate() => new EnumAttribute<TEnumType>(this);

        /// <summary>Each value is enabled and shown with its text.</summary>
        public static IDictionary<TEnumType, IEnumValueInformation> ConvertEnumStringPairsToInformationPairs(IDictionary<TEnumType, string> enumStringPairs)
            => enumStringPairs.ToDictionary(
                pair => pair.Key,
                pair => (IEnumValueInformation)new EnumValueInformation { Enabled = true, ValueAsString = pair.Value });

        public override string CurrentValueAsString
            => SupportedEnumValueInformationPairs.TryGetValue(CurrentValue, out var information) ? information.ValueAsString : base.CurrentValueAsString;

        public void UpdateSupportedEnumValueInformationPairs(IDictionary<TEnumType, IEnumValueInformation> supportedEnumValueInformationPairs)
            => SupportedEnumValueInformationPairs = supportedEnumValueInformationPairs;

        public void UpdateSupportedEnumValuePairsAndValue(IDictionary<TEnumType, string> supportedEnumValuePairs, TEnumType value)
            => UpdateSupportedEnumValueInformationPairsAndValue(ConvertEnumStringPairsToInformationPairs(supportedEnumValuePairs), value);

        public void UpdateSupportedEnumValueInformationPairsAndValue(IDictionary<TEnumType, IEnumValueInformation> supportedEnumValueInformationPairs, TEnumType value)
        {
            SupportedEnumValueInformationPairs = supportedEnumValueInformationPairs;
            CurrentValue = value;
        }
    }
}
