/*
 * Holds the LO settings for one channel string. These are a source enum attribute plus six auto
 * attribute configurations: PLL fractional mode, loop bandwidth, frequency, input power, output
 * enabled and output power. Each one is created at construction and marked not available when the
 * capabilities object reports no support. Configure pushes values to the driver and Query reads
 * them back, both handling the source attribute first and then walking the cached configuration
 * list. Both tier-two view-model methods add only the available configurations, and Duplicate
 * copies each configuration instead of reusing the original's instances.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.Constants;
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal;

internal sealed class IndependentLOConfiguration : IIndependentLOConfiguration
{
    /// <summary>
    /// The order here matters: _loAttributesInfo must be assigned before the Create methods run,
    /// because each of them reads it. MarkUnsupportedAttributesNotAvailable must follow all the
    /// creations, and the list must be collected last, or the array would capture null fields.
    /// </summary>
    public IndependentLOConfiguration(ILOAttributesInfo attributesInfo, ILOCapabilities capabilities,
        string activeChannelString)
    {
        _loAttributesInfo = attributesInfo;
        _loCapabilities = capabilities;

        ActiveChannelString = activeChannelString;

        _loPllFractionalModeEnabledAttributeConfiguration = CreateLOPllFractionalModeEnabledAttributeConfiguration();
        _loopBandwidthAttributeConfiguration = CreateLoopBandwidthAttributeConfiguration();
        _loFrequencyAttributeConfiguration = CreateLOFrequencyAttributeConfiguration();
        LOSourceAttribute = CreateLOSourceAttribute();
        _loInPowerAttributeConfiguration = CreateLOInPowerAttributeConfiguration();
        // Besides returning the configuration, this call assigns _loOutEnabledAttribute, which
        // AddCommonTierTwoViewModelAttributes later uses to build the toggle.
        _loOutEnabledAttributeConfiguration = CreateLOOutEnabledAttributeConfiguration();
        _loOutPowerAttributeConfiguration = CreateLOOutPowerAttributeConfiguration();
        // Runs once, against the capabilities given here; configurations whose capability flag is
        // false stay in the list but are marked not available.
        MarkUnsupportedAttributesNotAvailable();

        _allAutoAttributeConfigurations = CollectLOAttributeConfigurations();
    }

    /// <summary>
    /// Copy constructor used by Duplicate. The info and capabilities objects are shared by
    /// reference with the source instance, while each attribute configuration is duplicated.
    /// MarkUnsupportedAttributesNotAvailable is not called again here.
    /// </summary>
    public IndependentLOConfiguration(IndependentLOConfiguration clone)
    {
        _loAttributesInfo = clone._loAttributesInfo;
        _loCapabilities = clone._loCapabilities;

        ActiveChannelString = clone.ActiveChannelString;

        _loPllFractionalModeEnabledAttributeConfiguration =
            clone._loPllFractionalModeEnabledAttributeConfiguration.Duplicate();
        _loopBandwidthAttributeConfiguration = clone._loopBandwidthAttributeConfiguration.Duplicate();
        _loFrequencyAttributeConfiguration = clone._loFrequencyAttributeConfiguration.Duplicate();
        // The source is a bare enum attribute rather than an auto configuration, so it goes
        // through DuplicateEnum instead of Duplicate.
        LOSourceAttribute = clone.LOSourceAttribute.DuplicateEnum();
        _loInPowerAttributeConfiguration = clone._loInPowerAttributeConfiguration.Duplicate();
        _loOutEnabledAttributeConfiguration = clone._loOutEnabledAttributeConfiguration.Duplicate();
        // The toggle view model is built from _loOutEnabledAttribute, so it is the duplicated
        // configuration's own attribute.
        _loOutEnabledAttribute = (IBooleanAttribute)_loOutEnabledAttributeConfiguration.PrimaryAttribute;
        _loOutPowerAttributeConfiguration = clone._loOutPowerAttributeConfiguration.Duplicate();

        // Rebuilt rather than copied, so that Configure and Query iterate this instance's
        // duplicates and not the clone's configurations.
        _allAutoAttributeConfigurations = CollectLOAttributeConfigurations();
    }

    /// <summary>
    /// Always true: nothing in this configuration has to be set before the instrument can run.
    /// </summary>
    public bool IsInstrumentConfigurationComplete => true;

    public string ActiveChannelString { get; }

    public IEnumAttribute<string> LOSourceAttribute { get; }

    /// <summary>
    /// LO settings appear only in the tier-two views, so nothing is added to the tier-one settings
    /// panel.
    /// </summary>
    public void AddTierOneSettingsPanelViewModelAttributes(
        ISettingsPanelViewModelAttributeBuilder builder,
        IChannelViewModel channelViewModel)
    {
        // Intentional no-op.
    }

    /// <summary>
    /// The single-LO and multiple-LO layouts currently add the same attributes, both through
    /// AddCommonTierTwoViewModelAttributes.
    /// </summary>
    public void AddTierTwoViewModelAttributesForSingleLO(ITierTwoViewModelAttributeBuilder builder)
    {
        AddCommonTierTwoViewModelAttributes(builder);
    }

    public void AddTierTwoViewModelAttributesForMultipleLOs(ITierTwoViewModelAttributeBuilder builder)
    {
        AddCommonTierTwoViewModelAttributes(builder);
    }

    /// <summary>
    /// Nothing from this configuration is exported, so the result is always empty.
    /// </summary>
    public IEnumerable<IAttributeDisplayInformation> CollectAttributesForTestStandExport()
    {
        return Enumerable.Empty<IAttributeDisplayInformation>();
    }

    /// <summary>
    /// Builds a new list on each call: the source attribute first, then each configuration's
    /// synchronized attributes in the fixed order of CollectLOAttributeConfigurations.
    /// </summary>
    public IEnumerable<IAttribute> CollectSynchronizedAttributes()
    {
        var synchronizedAttributes = new List<IAttribute> { LOSourceAttribute };
        CollectLOAttributeConfigurations().ForEach(configuration =>
        {
            synchronizedAttributes.AddRange(configuration.CollectSynchronizedAttributes());
        });
        return synchronizedAttributes;
    }

    public void Configure(
        IDriverOperations driverOperations,
        IChannelParameters channelParameters,
        IEnumerable<IAttribute> changedAttributes)
    {
        // The source attribute is written only when it appears in changedAttributes, whereas every
        // auto configuration below receives the whole changed list and the channel string.
        if (changedAttributes.Contains(LOSourceAttribute))
        {
            LOSourceAttribute.Configure(driverOperations, channelParameters, ActiveChannelString);
        }

        // Configure all LO attributes.
        foreach (var attributeConfiguration in _allAutoAttributeConfigurations)
        {
            attributeConfiguration.Configure(
                driverOperations,
                channelParameters,
                changedAttributes,
                ActiveChannelString);
        }
    }

    public IRFSigGenConfiguration Duplicate()
    {
        return new IndependentLOConfiguration(this);
    }

    /// <summary>
    /// No LO attribute changes the layout, so the result is always empty.
    /// </summary>
    public IEnumerable<IAttribute> GetAttributesCausingLayoutChange()
    {
        return Enumerable.Empty<IAttribute>();
    }

    public void Query(
        IDriverOperations driverOperations,
        IChannelParameters channelParameters,
        BatchedAttributeSetter attributeSetter,
        bool queryDesired,
        bool logDebugControlConfiguration)
    {
        // The source attribute is queried first and on every call, and it does not receive
        // attributeSetter; only the auto configurations below get it.
        LOSourceAttribute.Query(
            driverOperations,
            channelParameters,
            queryDesired,
            ActiveChannelString);

        // Query all LO attributes.
        foreach (var attributeConfiguration in _allAutoAttributeConfigurations)
        {
            attributeConfiguration.Query(
                driverOperations,
                channelParameters,
                attributeSetter,
                queryDesired,
                ActiveChannelString);
        }
    }

    public void ResetUIOnlyAttributes()
    {
        // Intentional no-op
    }

    /// <summary>
    /// Adds the attributes in a fixed order: PLL fractional mode, loop bandwidth, frequency, input
    /// power, output enabled, output power. Any configuration whose Available is false is skipped.
    /// </summary>
    private void AddCommonTierTwoViewModelAttributes(ITierTwoViewModelAttributeBuilder builder)
    {
        if (_loPllFractionalModeEnabledAttributeConfiguration.Available)
        {
            _loPllFractionalModeEnabledAttributeConfiguration.AddViewModelAttribute(builder);
        }

        if (_loopBandwidthAttributeConfiguration.Available)
        {
            _loopBandwidthAttributeConfiguration.AddViewModelAttribute(builder);
        }

        if (_loFrequencyAttributeConfiguration.Available)
        {
            _loFrequencyAttributeConfiguration.AddViewModelAttribute(builder);
        }

        if (_loInPowerAttributeConfiguration.Available)
        {
            _loInPowerAttributeConfiguration.AddViewModelAttribute(builder);
        }

        if (_loOutEnabledAttributeConfiguration.Available)
        {
            // Output enabled is the only entry given an explicit view model, an enum toggle built
            // from _loOutEnabledAttribute. That field must therefore be the configuration's own
            // primary attribute, which is why the copy constructor reassigns it.
            var outEnabledAttributeViewModel = _loOutEnabledAttribute.CreateEnumViewModelAttribute(
                builder.AttributeUpdater,
                builder.Parent,
                _loOutEnabledAttribute.Label,
                EnumControlType.Toggle);
            _loOutEnabledAttributeConfiguration.AddViewModelAttribute(builder, outEnabledAttributeViewModel);
        }

        if (_loOutPowerAttributeConfiguration.Available)
        {
            _loOutPowerAttributeConfiguration.AddViewModelAttribute(builder);
        }
    }

    /// <summary>
    /// Integer enum attribute over the Disabled/Enabled pairs below, with Enabled as its initial
    /// value.
    /// </summary>
    private IAutoAttributeConfiguration CreateLOPllFractionalModeEnabledAttributeConfiguration()
    {
        var loPllFractionalModeEnabledAttribute =
            AttributeFactory.CreateIntegerEnumAttribute
            (
                AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
                updateBehavior: UpdateBehavior.SearchRequired,
                new HelpSource(HelpIdentifier.LOPllFractionalModeEnabled),
                _loPllFractionalModeEnabledEnumValuePairs,
                _loAttributesInfo.LOPllFractionalModeEnabledAttributeInfo,
                LOPllFractionalModeEnabled.Enabled,
                Strings.LOPllFractionalMode);

        return new AutoAttributeConfiguration(
            _loAttributesInfo.LOPllFractionalModeEnabledAttributeInfo,
            loPllFractionalModeEnabledAttribute);
    }

    private IAutoAttributeConfiguration CreateLOFrequencyAttributeConfiguration()
    {
        // Formats the value with ones-place precision in hertz, using the prefixes the Hertz
        // attributes support.
        var valueFormatter = NumericValueFormatterFactory.CreateOnesPlaceDoubleValueFormatter(
            UnitsFactory.CreateMetricUnits(
                Units.Hertz,
                UnitPrefixes.SupportedPrefixesForHertzAttributes));

        // The range is left open from double.MinValue to double.MaxValue, and the value starts at
        // default (0).
        var loFrequencyAttribute = AttributeFactory.CreateDoubleAttribute(
            AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
            UpdateBehavior.SearchRequired,
            new HelpSource(HelpIdentifier.LOFrequency),
            double.MinValue,
            double.MaxValue,
            value: default,
            _loAttributesInfo.LOFrequencyAttributeInfo.AttributeId,
            Strings.LOFrequency,
            valueFormatter);

        return new AutoAttributeConfiguration(_loAttributesInfo.LOFrequencyAttributeInfo, loFrequencyAttribute);
    }

    /// <summary>
    /// String enum attribute over the shared LO source pairs, starting at the "Onboard" value.
    /// </summary>
    private IEnumAttribute<string> CreateLOSourceAttribute()
    {
        const string loSourceOnboard = "Onboard";
        return AttributeFactory.CreateStringEnumAttribute
        (
            AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
            updateBehavior: UpdateBehavior.SearchRequired,
            helpSource: new HelpSource(HelpIdentifier.LOSource),
            Constants.LOSourceEnumValuePairs,
            _loAttributesInfo.LOSourceAttributeInfo,
            loSourceOnboard,
            Strings.LOSource);
    }

    private IAutoAttributeConfiguration CreateLOInPowerAttributeConfiguration()
    {
        // Formats in dBm with no metric prefix and two digits of precision; output power uses the
        // same formatter.
        var valueFormatter = NumericValueFormatterFactory.CreateDigitsOfPrecisionDoubleValueFormatter(
            UnitsFactory.CreateMetricUnits(
                Units.DecibelMilliwatt,
                new List<MetricPrefix> { MetricPrefix.None }),
            2);

        // Unbounded range with a starting value of 0, like the frequency attribute.
        var loInPowerAttribute = AttributeFactory.CreateDoubleAttribute(
            AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
            UpdateBehavior.SearchRequired,
            new HelpSource(HelpIdentifier.LOInPower),
            double.MinValue,
            double.MaxValue,
            value: default,
            _loAttributesInfo.LOInPowerAttributeInfo.AttributeId,
            Strings.LOInPower,
            valueFormatter);

        return new AutoAttributeConfiguration(_loAttributesInfo.LOInPowerAttributeInfo, loInPowerAttribute);
    }

    private IAutoAttributeConfiguration CreateLoopBandwidthAttributeConfiguration()
    {
        // Enum attribute over the Narrow/Medium/Wide pairs below, starting at Narrow.
        var loopBandwidthAttribute = AttributeFactory.CreateIntegerEnumAttribute
        (
            AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
            updateBehavior: UpdateBehavior.SearchRequired,
            new HelpSource(HelpIdentifier.LoopBandwidth),
            _loopBandwidthEnumValuePairs,
            _loAttributesInfo.LoopBandwidthAttributeInfo,
            LoopBandwidth.Narrow,
            Strings.LoopBandwidth);

        return new AutoAttributeConfiguration(_loAttributesInfo.LoopBandwidthAttributeInfo, loopBandwidthAttribute);
    }

    private IAutoAttributeConfiguration CreateLOOutEnabledAttributeConfiguration()
    {
        // Boolean attribute displayed with the framework's Enabled and Disabled strings, starting
        // at default (false).
        var loOutEnabledAttribute = AttributeFactory.CreateBooleanAttribute
        (
            AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
            UpdateBehavior.SearchRequired,
            new HelpSource(HelpIdentifier.LOOutEnabled),
            value: default,
            _loAttributesInfo.LOOutEnabledAttributeInfo.AttributeId,
            Strings.LOOutEnabled,
            InstrumentFramework.Resources.Strings.Enabled,
            InstrumentFramework.Resources.Strings.Disabled);
        // Kept in a field as a side effect of this method so that the toggle view model can be
        // built from the concrete boolean type.
        _loOutEnabledAttribute = loOutEnabledAttribute;

        return new AutoAttributeConfiguration(_loAttributesInfo.LOOutEnabledAttributeInfo, loOutEnabledAttribute);
    }

    private IAutoAttributeConfiguration CreateLOOutPowerAttributeConfiguration()
    {
        var valueFormatter = NumericValueFormatterFactory.CreateDigitsOfPrecisionDoubleValueFormatter(
            UnitsFactory.CreateMetricUnits(
                Units.DecibelMilliwatt,
                new List<MetricPrefix> { MetricPrefix.None }),
            2);

        // Unbounded range with a starting value of 0, like input power.
        var loOutPowerAttribute = AttributeFactory.CreateDoubleAttribute(
            AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
            UpdateBehavior.SearchRequired,
            new HelpSource(HelpIdentifier.LOOutPower),
            double.MinValue,
            double.MaxValue,
            value: default,
            _loAttributesInfo.LOOutPowerAttributeInfo.AttributeId,
            Strings.LOOutPower,
            valueFormatter);

        return new AutoAttributeConfiguration(_loAttributesInfo.LOOutPowerAttributeInfo, loOutPowerAttribute);
    }

    /// <summary>
    /// Returns a new array on each call. Its order (PLL fractional mode, loop bandwidth, frequency,
    /// input power, output enabled, output power) is the order in which Configure, Query and
    /// CollectSynchronizedAttributes visit the configurations. The source attribute is not in it.
    /// </summary>
    private IEnumerable<IAutoAttributeConfiguration> CollectLOAttributeConfigurations()
    {
        return new[]
        {
            _loPllFractionalModeEnabledAttributeConfiguration,
            _loopBandwidthAttributeConfiguration,
            _loFrequencyAttributeConfiguration,
            _loInPowerAttributeConfiguration,
            _loOutEnabledAttributeConfiguration,
            _loOutPowerAttributeConfiguration,
        };
    }

    /// <summary>
    /// Checks seven capability flags, one per attribute. The source attribute is marked directly
    /// because it has no configuration wrapper, and marked entries are still configured and queried
    /// through the list.
    /// </summary>
    private void MarkUnsupportedAttributesNotAvailable()
    {
        if (!_loCapabilities.LOPllFractionalModeEnabledSupported)
        {
            _loPllFractionalModeEnabledAttributeConfiguration.MarkNotAvailable();
        }

        if (!_loCapabilities.LOFrequencySupported)
        {
            _loFrequencyAttributeConfiguration.MarkNotAvailable();
        }

        if (!_loCapabilities.LOSourceSupported)
        {
            LOSourceAttribute.MarkNotAvailable();
        }

        if (!_loCapabilities.LOInPowerSupported)
        {
            _loInPowerAttributeConfiguration.MarkNotAvailable();
        }

        if (!_loCapabilities.LOOutEnabledSupported)
        {
            _loOutEnabledAttributeConfiguration.MarkNotAvailable();
        }

        if (!_loCapabilities.LoopBandwidthSupported)
        {
            _loopBandwidthAttributeConfiguration.MarkNotAvailable();
        }

        if (!_loCapabilities.LOOutPowerSupported)
        {
            _loOutPowerAttributeConfiguration.MarkNotAvailable();
        }
    }

    private readonly ILOAttributesInfo _loAttributesInfo;
    private readonly ILOCapabilities _loCapabilities;
    private readonly IAutoAttributeConfiguration _loFrequencyAttributeConfiguration;
    private readonly IAutoAttributeConfiguration _loInPowerAttributeConfiguration;
    private readonly IAutoAttributeConfiguration _loOutEnabledAttributeConfiguration;

    private readonly IAutoAttributeConfiguration _loOutPowerAttributeConfiguration;
    private readonly IAutoAttributeConfiguration _loPllFractionalModeEnabledAttributeConfiguration;
    private readonly IAutoAttributeConfiguration _loopBandwidthAttributeConfiguration;

    /// <summary>
    /// Cached once per instance from CollectLOAttributeConfigurations; Configure and Query iterate
    /// it.
    /// </summary>
    private readonly IEnumerable<IAutoAttributeConfiguration> _allAutoAttributeConfigurations;
    /// <summary>
    /// Not readonly because it is assigned inside CreateLOOutEnabledAttributeConfiguration, and C#
    /// allows readonly fields to be assigned only in constructors.
    /// </summary>
    private IBooleanAttribute _loOutEnabledAttribute;

    /// <summary>
    /// Static, so every instance shares these maps from enum value to display string.
    /// </summary>
    private static readonly IDictionary<LOPllFractionalModeEnabled, string> _loPllFractionalModeEnabledEnumValuePairs
        = new Dictionary<LOPllFractionalModeEnabled, string>
        {
            { LOPllFractionalModeEnabled.Disabled, InstrumentFramework.Resources.Strings.Disabled },
            { LOPllFractionalModeEnabled.Enabled, InstrumentFramework.Resources.Strings.Enabled },
        };

    private static readonly IDictionary<LoopBandwidth, string> _loopBandwidthEnumValuePairs
        = new Dictionary<LoopBandwidth, string>
        {
            { LoopBandwidth.Narrow, Strings.LoopBandwidthNarrow },
            { LoopBandwidth.Medium, Strings.LoopBandwidthMedium },
            { LoopBandwidth.Wide, Strings.LoopBandwidthWide },
        };
}
