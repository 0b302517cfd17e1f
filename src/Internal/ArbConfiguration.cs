/*
 * Gathers the arbitrary-waveform settings of one generator channel into one object: a waveform
 * configuration, a marker configuration, ten standalone driver attributes and six automatic
 * attribute configurations that pair an attribute with its attribute info. The public constructor
 * creates each attribute with its range, default and formatter, marks the ones the capabilities
 * rule out as not available, and then caches three lists that every later call walks. Configure
 * writes only the changed attributes and Query reads all of them; both then pass the call to the
 * waveform, marker and automatic configurations in that order. Duplicate deep-copies every part
 * and rebuilds the lists, while the view-model methods place attributes into grouped
 * settings-panel sections.
 */
using NationalInstruments;
using NationalInstruments.InstrumentFramework.Constants;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// Works as a composite: most interface members pass straight through to the waveform and
    /// marker configurations, and only Configure, Query and the tier-two builders touch the
    /// attributes this class holds itself.
    /// </summary>
    internal sealed class ArbConfiguration : IArbConfiguration
    {
        /// <summary>
        /// The order of steps matters. All attributes must exist before the three Collect calls, or
        /// the cached lists would hold nulls. The lists are built inner first, so the final
        /// CollectSynchronizedAttributes call reuses the two lists already stored instead of
        /// building new ones.
        /// </summary>
        public ArbConfiguration(IAllAttributesInfo allAttributesInfo, IArbCapabilities arbCapabilities)
        {
            // Only the Arb part of the attribute info is kept; the waveform and marker parts go
            // straight to the sub-configurations built below.
            _arbAttributesInfo = allAttributesInfo.ArbAttributesInfo;
            _arbCapabilities = arbCapabilities;
            _waveformConfiguration = new WaveformConfiguration(allAttributesInfo.WaveformAttributesInfo, arbCapabilities);
            _markerConfiguration = new MarkerConfiguration(allAttributesInfo.MarkerAttributesInfo);

            ArbCarrierFrequencyAttributeConfiguration = CreateArbCarrierFrequencyAttributeConfiguration();
            _arbSampleClockRateAttribute = CreateArbSampleClockRateAttribute();
            _deviceInstantaneousBandwidthAttributeConfiguration = CreateDeviceInstantaneousBandwidthAttributeConfiguration();
            _digitalGainAttributeConfiguration = CreateDigitalGainAttributeConfiguration();
            _hostDmaBufferSizeAttribute = CreateHostDmaBufferSizeAttribute();
            _iQSwapAttribute = CreateIQSwapAttribute();
            _overflowErrorReportingAttribute = CreateOverflowErrorReportingAttribute();
            _eventsDelayAttributeConfiguration = CreateEventsDelayAttributeConfiguration();
            _absoluteDelayAttributeConfiguration = CreateAbsoluteDelayAttributeConfiguration();
            _relativeDelayAttributeConfiguration = CreateRelativeDelayAttributeConfiguration();
            _iQImpairmentEnabledAttribute = CreateIQImpairmentEnabledAttribute();
            OffsetUnitsAttribute = CreateOffsetUnitsAttribute();
            IOffsetAttribute = CreateIOffsetAttribute();
            QOffsetAttribute = CreateQOffsetAttribute();
            _gainImbalanceAttribute = CreateGainImbalanceAttribute();
            _iQSkewAttribute = CreateIQSkewAttribute();

            // Unsupported configurations are still created and collected, so they still take part
            // in Configure and Query; they are only flagged here as not available.
            MarkUnsupportedAttributesNotAvailable();
            _arbConfigurationAttributes = CollectSynchronizedArbConfigurationAttributes();
            _autoAttributeConfigurations = CollectAutoAttributeConfigurations();
            _allAttributes = CollectSynchronizedAttributes();
        }

        /// <summary>
        /// Backs Duplicate. The attribute info and capabilities are shared by reference, while each
        /// attribute and sub-configuration gets its own Duplicate copy, so edits to the clone do
        /// not reach the source.
        /// </summary>
        private ArbConfiguration(ArbConfiguration clone)
        {
            _arbAttributesInfo = clone._arbAttributesInfo;
            _arbCapabilities = clone._arbCapabilities;
            _waveformConfiguration = clone._waveformConfiguration.Duplicate();
            _markerConfiguration = clone._markerConfiguration.Duplicate();
            ArbCarrierFrequencyAttributeConfiguration = clone.ArbCarrierFrequencyAttributeConfiguration.Duplicate();
            _arbSampleClockRateAttribute = clone._arbSampleClockRateAttribute.Duplicate();
            _deviceInstantaneousBandwidthAttributeConfiguration = clone._deviceInstantaneousBandwidthAttributeConfiguration.Duplicate();
            _digitalGainAttributeConfiguration = clone._digitalGainAttributeConfiguration.Duplicate();
            _hostDmaBufferSizeAttribute = clone._hostDmaBufferSizeAttribute.Duplicate();
            _iQSwapAttribute = clone._iQSwapAttribute.Duplicate();
            // The two enum attributes use DuplicateEnum rather than Duplicate, which keeps their
            // IEnumAttribute types for the fields that hold them.
            _overflowErrorReportingAttribute = clone._overflowErrorReportingAttribute.DuplicateEnum();
            _eventsDelayAttributeConfiguration = clone._eventsDelayAttributeConfiguration.Duplicate();
            _absoluteDelayAttributeConfiguration = clone._absoluteDelayAttributeConfiguration.Duplicate();
            _relativeDelayAttributeConfiguration = clone._relativeDelayAttributeConfiguration.Duplicate();
            _iQImpairmentEnabledAttribute = clone._iQImpairmentEnabledAttribute.Duplicate();
            OffsetUnitsAttribute = clone.OffsetUnitsAttribute.DuplicateEnum();
            IOffsetAttribute = clone.IOffsetAttribute.Duplicate();
            QOffsetAttribute = clone.QOffsetAttribute.Duplicate();
            _gainImbalanceAttribute = clone._gainImbalanceAttribute.Duplicate();
            _iQSkewAttribute = clone._iQSkewAttribute.Duplicate();

            // The lists are rebuilt from the clone's own copies. Copying the source's cached lists
            // instead would make the clone configure and query the source's attributes.
            _arbConfigurationAttributes = CollectSynchronizedArbConfigurationAttributes();
            _autoAttributeConfigurations = CollectAutoAttributeConfigurations();
            _allAttributes = CollectSynchronizedAttributes();
        }

        #region IArbConfiguration Region

        /// <summary>
        /// Depends only on the waveform and marker parts; none of the Arb attributes held here can
        /// make this false.
        /// </summary>
        public bool IsInstrumentConfigurationComplete => _waveformConfiguration.IsInstrumentConfigurationComplete && _markerConfiguration.IsInstrumentConfigurationComplete;

        public IWaveformConfiguration WaveformConfiguration => _waveformConfiguration;

        /// <summary>
        /// Exposed internally along with the three offset attributes below, so other code in the
        /// assembly can reach these attributes directly.
        /// </summary>
        internal IAutoAttributeConfiguration ArbCarrierFrequencyAttributeConfiguration { get; }

        internal IEnumAttribute<Units> OffsetUnitsAttribute { get; }

        internal IDoubleAttribute IOffsetAttribute { get; }

        internal IDoubleAttribute QOffsetAttribute { get; }

        /// <summary>
        /// Tier one shows only waveform settings; the marker part and the Arb attributes here add
        /// nothing to it.
        /// </summary>
        public void AddTierOneSettingsPanelViewModelAttributes(ISettingsPanelViewModelAttributeBuilder builder, IChannelViewModel channelViewModel)
        {
            _waveformConfiguration.AddTierOneSettingsPanelViewModelAttributes(builder, channelViewModel);
        }

        /// <summary>
        /// The export list holds the waveform entries first and then the marker entries; the Arb
        /// attributes held by this class are not part of it.
        /// </summary>
        public IEnumerable<IAttributeDisplayInformation> CollectAttributesForTestStandExport()
        {
            var attributeDisplayInformation = new List<IAttributeDisplayInformation>();
            attributeDisplayInformation.AddRange(_waveformConfiguration.CollectAttributesForTestStandExport());
            attributeDisplayInformation.AddRange(_markerConfiguration.CollectAttributesForTestStandExport());
            return attributeDisplayInformation;
        }

        /// <summary>
        /// After construction this returns the cached list. During construction _allAttributes is
        /// still null, so the list is built in this order: automatic-configuration attributes, the
        /// Arb attributes, waveform attributes, then marker attributes.
        /// </summary>
        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            if (_allAttributes != null)
                return _allAttributes;

            var attributes = new List<IAttribute>();
            // Runs during construction after _autoAttributeConfigurations is set, so this call
            // returns that cached array rather than a new one.
            CollectAutoAttributeConfigurations().ForEach((configuration => attributes.AddRange(configuration.CollectSynchronizedAttributes())));
            attributes.AddRange(CollectSynchronizedArbConfigurationAttributes());
            attributes.AddRange(_waveformConfiguration.CollectSynchronizedAttributes());
            attributes.AddRange(_markerConfiguration.CollectSynchronizedAttributes());
            return attributes;
        }

        /// <summary>
        /// Only the waveform part is saved or loaded, whether export is true or false; marker and
        /// Arb values are not written into the container.
        /// </summary>
        public void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export)
        {
            _waveformConfiguration.ExchangeConfiguration(lexicon, container, export);
        }

        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange()
        {
            var attributes = new List<IAttribute>();
            attributes.AddRange(_waveformConfiguration.GetAttributesCausingLayoutChange());
            attributes.AddRange(_markerConfiguration.GetAttributesCausingLayoutChange());
            return attributes;
        }

        /// <summary>
        /// Writes the changed Arb attributes, then hands the changes to the waveform, marker and
        /// automatic attribute configurations, in the order Query reads them.
        /// </summary>
        public void Configure(IDriverOperations driverOperations, IChannelParameters channelParameters, IEnumerable<IAttribute> changedAttributes)
        {
            // Contains is passed as a method group, so each attribute is matched against
            // changedAttributes by the default equality of the enumerable. An attribute that did
            // not change is not written. An empty changedAttributes writes nothing at this level,
            // though the calls below still run.
            foreach (var driverAttribute in _arbConfigurationAttributes.OfType<IDriverAttribute>().Where(changedAttributes.Contains))
            {
                driverAttribute.Configure(driverOperations, channelParameters);
            }

            _waveformConfiguration.Configure(driverOperations, channelParameters, changedAttributes);
            _markerConfiguration.Configure(driverOperations, channelParameters, changedAttributes);
            foreach (var autoAttributeConfiguration in _autoAttributeConfigurations)
            {
                autoAttributeConfiguration.Configure(driverOperations, channelParameters, changedAttributes);
            }
        }

        /// <summary>
        /// Unlike Configure, this reads every Arb driver attribute whether it changed or not, and
        /// queryDesired is passed through so the attributes can choose what to read.
        /// </summary>
        public void Query(IDriverOperations driverOperations, IChannelParameters channelParameters,
            BatchedAttributeSetter attributeSetter, bool queryDesired, bool logDebugControlConfiguration)
        {
            foreach (var driverAttribute in _arbConfigurationAttributes.OfType<IDriverAttribute>())
            {
                driverAttribute.Query(driverOperations, channelParameters, queryDesired);
            }

            _waveformConfiguration.Query(driverOperations, channelParameters, attributeSetter, queryDesired, logDebugControlConfiguration);
            _markerConfiguration.Query(driverOperations, channelParameters, attributeSetter, queryDesired, logDebugControlConfiguration);

            foreach (var autoAttributeConfiguration in _autoAttributeConfigurations)
            {
                autoAttributeConfiguration.Query(driverOperations, channelParameters, attributeSetter, queryDesired);
            }

            // This check comes after the loop that queries OffsetUnitsAttribute, so the units
            // applied below come from the value handled in this same pass.
            if (OffsetUnitsAttribute.Changed)
            {
                UpdateIOffsetAndQOffsetAttributesUnits();
            }
        }

        public IArbConfiguration Duplicate()
        {
            return new ArbConfiguration(this);
        }

        /// <summary>
        /// Explicit implementation for the base interface, so callers that only hold an
        /// IRFSigGenConfiguration still get the same deep copy.
        /// </summary>
        IRFSigGenConfiguration IRFSigGenConfiguration.Duplicate()
        {
            return Duplicate();
        }

        public void ResetUIOnlyAttributes()
        {
            _waveformConfiguration.ResetUIOnlyAttributes();
            _markerConfiguration.ResetUIOnlyAttributes();
        }

        public void AddTierTwoArbWaveformViewModelAttributes(ITierTwoViewModelAttributeBuilder builder, IChannelViewModel channelViewModel)
        {
            // Items added inside the using block are placed under the Arb waveform header. The
            // group closes when the block is disposed.
            using (builder.AddGroup(Strings.ArbWaveformHeader))
            {
                // The marker configuration's export-terminal attribute is passed to the waveform
                // part, so the waveform view can build controls around a marker attribute it does
                // not own.
                _waveformConfiguration.AddTierTwoViewModelAttributes(builder, builder.AttributeUpdater, channelViewModel, this._markerConfiguration.ExportMarkerEventOutputTerminalAttribute);
            }
        }

        public void AddTierTwoMarkerViewModelAttributes(ITierTwoViewModelAttributeBuilder builder)
        {
            _markerConfiguration.AddTierTwoViewModelAttributes(builder);
        }

        public void AddTierTwoIQImpairmentsViewModelAttributes(ITierTwoViewModelAttributeBuilder builder)
        {
            using (builder.AddGroup(Strings.IQImpairmentsHeader))
            {
                builder.AddItem(_iQImpairmentEnabledAttribute.CreateEnumViewModelAttribute(builder.AttributeUpdater,
                    builder.Parent, Strings.IQImpairmentEnabled, EnumControlType.RadioButton));

                builder.AddItem(OffsetUnitsAttribute.CreateViewModelAttribute(builder.AttributeUpdater, builder.Parent));
                builder.AddItem(IOffsetAttribute.CreateViewModelAttribute(builder.AttributeUpdater, builder.Parent));
                builder.AddItem(QOffsetAttribute.CreateViewModelAttribute(builder.AttributeUpdater, builder.Parent));

                builder.AddItem(_gainImbalanceAttribute.CreateViewModelAttribute(builder.AttributeUpdater, builder.Parent));
                builder.AddItem(_iQSkewAttribute.CreateViewModelAttribute(builder.AttributeUpdater, builder.Parent));
            }
        }

        public void AddTierTwoAdvancedViewModelAttributes(ITierTwoViewModelAttributeBuilder builder)
        {
            using (builder.AddGroup(Strings.AdvancedTierTwoHeader))
            {
                // The carrier-frequency control is shown only when it is supported. If it is not,
                // the attribute has already been marked not available by the constructor, yet it
                // stays in the synchronized lists.
                if (_arbCapabilities.ArbCarrierFrequencySupported)
                {
                    ArbCarrierFrequencyAttributeConfiguration.AddViewModelAttribute(builder);
                }
                _digitalGainAttributeConfiguration.AddViewModelAttribute(builder);
                _deviceInstantaneousBandwidthAttributeConfiguration.AddViewModelAttribute(builder);
                builder.AddItem(_iQSwapAttribute.CreateEnumViewModelAttribute(builder.AttributeUpdater, builder.Parent, Strings.IQSwap, EnumControlType.RadioButton));
                // Host DMA buffer size, overflow reporting and sample clock rate are plain
                // attributes, so they are added as items directly rather than through an automatic
                // configuration.
                builder.AddItem(_hostDmaBufferSizeAttribute.CreateViewModelAttribute(builder.AttributeUpdater, builder.Parent));
                builder.AddItem(_overflowErrorReportingAttribute.CreateViewModelAttribute(builder.AttributeUpdater, builder.Parent));
                builder.AddItem(_arbSampleClockRateAttribute.CreateViewModelAttribute(builder.AttributeUpdater, builder.Parent));
            }
        }

        public void UpdateWaveformControlsAccessForGenerationMode(bool enabled)
        {
            _waveformConfiguration.UpdateWaveformControlsAccessForGenerationMode(enabled);
        }

        /// <summary>
        /// Events and relative delay are always shown. Absolute delay appears only when the
        /// capabilities support it, in line with MarkUnsupportedAttributesNotAvailable.
        /// </summary>
        public void AddTierTwoDelayViewModelAttributes(ITierTwoViewModelAttributeBuilder builder)
        {
            using (builder.AddGroup(Strings.DelayTierTwoHeader))
            {
                _eventsDelayAttributeConfiguration.AddViewModelAttribute(builder);
                _relativeDelayAttributeConfiguration.AddViewModelAttribute(builder);

                if (_arbCapabilities.AbsoluteDelaySupported)
                {
                    _absoluteDelayAttributeConfiguration.AddViewModelAttribute(builder);
                }
            }
        }

        #endregion

        /// <summary>
        /// Shared by the three delay attributes: seconds shown with micro, milli or no prefix and
        /// four significant digits. A new formatter is created on each call, so no attribute shares
        /// a formatter instance with another.
        /// </summary>
        private static DoubleValueFormatter CreateTimeValueFormatter()
        {
            return NumericValueFormatterFactory.CreateSignificantDigitsDoubleValueFormatter(UnitsFactory.CreateMetricUnits(Units.Second, new List<MetricPrefix> { MetricPrefix.ArbitraryMicro, MetricPrefix.ArbitraryMilli, MetricPrefix.NoPrefix }), 4, MetricValueFormat.Metric);
        }

        /// <summary>
        /// Accepts any double and defaults to 0. The attribute is wrapped with its attribute info
        /// in an AutoAttributeConfiguration, which is what puts it in the automatic list used by
        /// Configure and Query.
        /// </summary>
        private IAutoAttributeConfiguration CreateArbCarrierFrequencyAttributeConfiguration()
        {
            var numericValueFormatter = NumericValueFormatterFactory.CreateOnesPlaceDoubleValueFormatter(UnitsFactory.CreateMetricUnits(Units.Hertz, UnitPrefixes.SupportedPrefixesForHertzAttributes), MetricValueFormat.Metric);
            var attribute = AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly, UpdateBehavior.OnSet, new HelpSource(HelpIdentifier.ArbCarrierFrequency), double.MinValue, double.MaxValue, 0, _arbAttributesInfo.ArbCarrierFrequencyAttributeInfo.AttributeId, Strings.ArbCarrierFrequency, numericValueFormatter);
            return new AutoAttributeConfiguration(_arbAttributesInfo.ArbCarrierFrequencyAttributeInfo, attribute);
        }

        /// <summary>
        /// AlwaysReadOnly makes this a display value only. Because it is in the Arb attribute list,
        /// Query still reads it on every pass.
        /// </summary>
        private IDoubleAttribute CreateArbSampleClockRateAttribute()
        {
            var numericValueFormatter = NumericValueFormatterFactory.CreateOnesPlaceDoubleValueFormatter(UnitsFactory.CreateMetricUnits(Units.Hertz, UnitPrefixes.SupportedPrefixesForHertzAttributes), MetricValueFormat.Metric);
            return AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.AlwaysReadOnly, UpdateBehavior.OnSet, new HelpSource(HelpIdentifier.ArbSampleClockRate), double.MinValue, double.MaxValue, 0, _arbAttributesInfo.ArbSampleClockRateAttributeInfo.AttributeId, Strings.ArbSampleClockRate, numericValueFormatter);
        }

        /// <summary>
        /// Built like the carrier-frequency configuration: hertz with the shared prefixes, any
        /// double, default 0, wrapped as an automatic configuration.
        /// </summary>
        private IAutoAttributeConfiguration CreateDeviceInstantaneousBandwidthAttributeConfiguration()
        {
            var numericValueFormatter = NumericValueFormatterFactory.CreateOnesPlaceDoubleValueFormatter(UnitsFactory.CreateMetricUnits(Units.Hertz, UnitPrefixes.SupportedPrefixesForHertzAttributes), MetricValueFormat.Metric);
            var attribute = AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly, UpdateBehavior.OnSet, new HelpSource(HelpIdentifier.DeviceInstantaneousBandwidth), double.MinValue, double.MaxValue, 0, _arbAttributesInfo.DeviceInstantaneousBandwidthAttributeInfo.AttributeId, Strings.DeviceInstantaneousBandwidth, numericValueFormatter);
            return new AutoAttributeConfiguration(_arbAttributesInfo.DeviceInstantaneousBandwidthAttributeInfo, attribute);
        }

        /// <summary>
        /// Gain is shown in decibels with two digits of precision, and the default is 0 dB.
        /// </summary>
        private IAutoAttributeConfiguration CreateDigitalGainAttributeConfiguration()
        {
            var numericValueFormatter = NumericValueFormatterFactory.CreateDigitsOfPrecisionDoubleValueFormatter(UnitsFactory.CreateMetricUnits(Units.Decibel), 2);
            var attribute = AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly, UpdateBehavior.OnSet, new HelpSource(HelpIdentifier.DigitalGain), double.MinValue, double.MaxValue, 0, _arbAttributesInfo.DigitalGainAttributeInfo.AttributeId, Strings.DigitalGain, numericValueFormatter);
            return new AutoAttributeConfiguration(_arbAttributesInfo.DigitalGainAttributeInfo, attribute);
        }

        /// <summary>
        /// A long-backed attribute exposed as IIntegerAttribute, shown in bytes, with a default of
        /// 8,000,000 bytes and no bound other than the range of long.
        /// </summary>
        private IIntegerAttribute CreateHostDmaBufferSizeAttribute()
        {
            return AttributeFactory.CreateLongAttribute(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.OnSet, new HelpSource(HelpIdentifier.HostDmaBufferSize), UnitsFactory.CreateIntegerUnits(Units.Bytes), long.MinValue, long.MaxValue, 8000000, _arbAttributesInfo.HostDmaBufferSizeAttributeInfo.AttributeId, Strings.HostDmaBufferSize);
        }

        /// <summary>
        /// Defaults to false. The two extra strings label the enabled and disabled choices that the
        /// radio-button view shows.
        /// </summary>
        private IBooleanAttribute CreateIQSwapAttribute()
        {
            return AttributeFactory.CreateBooleanAttribute(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.OnSet, new HelpSource(HelpIdentifier.IQSwap), false, _arbAttributesInfo.IQSwapAttributeInfo.AttributeId, Strings.IQSwap, Strings.IQSwapEnabled, Strings.IQSwapDisabled);
        }

        private IEnumAttribute<OverflowErrorReporting> CreateOverflowErrorReportingAttribute()
        {
            // The choices and their labels come from _overflowErrorReportingEnumValuePairs, and
            // the default is Warning. Being a static field, the dictionary is filled before any
            // constructor runs, so it is ready here.
            return AttributeFactory.CreateIntegerEnumAttribute(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.OnSet, new HelpSource(HelpIdentifier.OverflowErrorReporting), _overflowErrorReportingEnumValuePairs, _arbAttributesInfo.OverflowErrorReportingAttributeInfo, OverflowErrorReporting.Warning, Strings.OverflowErrorReporting, false);
        }

        private IAutoAttributeConfiguration CreateEventsDelayAttributeConfiguration()
        {
            var numericValueFormatter = CreateTimeValueFormatter();
            var attribute = AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly, UpdateBehavior.OnSet, new HelpSource(HelpIdentifier.EventsDelay), double.MinValue, double.MaxValue, 0, _arbAttributesInfo.EventsDelayAttributeInfo.AttributeId, Strings.EventsDelay, numericValueFormatter);
            return new AutoAttributeConfiguration(_arbAttributesInfo.EventsDelayAttributeInfo, attribute);
        }

        private IAutoAttributeConfiguration CreateAbsoluteDelayAttributeConfiguration()
        {
            var numericValueFormatter = CreateTimeValueFormatter();
            var attribute = AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly, UpdateBehavior.OnSet, new HelpSource(HelpIdentifier.AbsoluteDelay), double.MinValue, double.MaxValue, 0, _arbAttributesInfo.AbsoluteDelayAttributeInfo.AttributeId, Strings.AbsoluteDelay, numericValueFormatter);
            return new AutoAttributeConfiguration(_arbAttributesInfo.AbsoluteDelayAttributeInfo, attribute);
        }

        private IAutoAttributeConfiguration CreateRelativeDelayAttributeConfiguration()
        {
            var numericValueFormatter = CreateTimeValueFormatter();
            // The only delay with a lower bound of 0. The events and absolute delays accept
            // negative values down to double.MinValue.
            var attribute = AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly, UpdateBehavior.OnSet, new HelpSource(HelpIdentifier.RelativeDelay), 0, double.MaxValue, 0, _arbAttributesInfo.RelativeDelayAttributeInfo.AttributeId, Strings.RelativeDelay, numericValueFormatter);
            return new AutoAttributeConfiguration(_arbAttributesInfo.RelativeDelayAttributeInfo, attribute);
        }

        private IBooleanAttribute CreateIQImpairmentEnabledAttribute()
        {
            // Defaults to true, so impairments start enabled, unlike IQ swap which starts
            // disabled.
            return AttributeFactory.CreateBooleanAttribute(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.OnSet, new HelpSource(HelpIdentifier.IQImpairmentEnabled), true, _arbAttributesInfo.IQImpairmentEnabledAttributeInfo.AttributeId, Strings.IQImpairmentEnabled);
        }

        private IEnumAttribute<Units> CreateOffsetUnitsAttribute()
        {
            return AttributeFactory.CreateIntegerEnumAttribute(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.OnSet, new HelpSource(HelpIdentifier.OffsetUnits), _offsetUnitsEnumValuePairs, _arbAttributesInfo.OffsetUnitsAttributeInfo, Units.Percent, Strings.OffsetUnits, false);
        }

        private IDoubleAttribute CreateIOffsetAttribute()
        {
            // Starts in percent with three significant digits.
            // UpdateIOffsetAndQOffsetAttributesUnits later swaps the units when the offset units
            // change.
            var numericValueFormatter = NumericValueFormatterFactory.CreateSignificantDigitsDoubleValueFormatter(UnitsFactory.CreateMetricUnits(Units.Percent), 3, true);
            return AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.OnSet, new HelpSource(HelpIdentifier.IOffset), double.MinValue, double.MaxValue, 0, _arbAttributesInfo.IOffsetAttributeInfo.AttributeId, Strings.IOffset, numericValueFormatter);
        }

        private IDoubleAttribute CreateQOffsetAttribute()
        {
            var numericValueFormatter = NumericValueFormatterFactory.CreateSignificantDigitsDoubleValueFormatter(UnitsFactory.CreateMetricUnits(Units.Percent), 3, true);
            return AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.OnSet, new HelpSource(HelpIdentifier.QOffset), double.MinValue, double.MaxValue, 0, _arbAttributesInfo.QOffsetAttributeInfo.AttributeId, Strings.QOffset, numericValueFormatter);
        }

        /// <summary>
        /// Shown in decibels with two digits of precision, the same format as digital gain.
        /// </summary>
        private IDoubleAttribute CreateGainImbalanceAttribute()
        {
            var numericValueFormatter = NumericValueFormatterFactory.CreateDigitsOfPrecisionDoubleValueFormatter(UnitsFactory.CreateMetricUnits(Units.Decibel), 2);
            return AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.OnSet, new HelpSource(HelpIdentifier.GainImbalance), double.MinValue, double.MaxValue, 0, _arbAttributesInfo.GainImbalanceAttributeInfo.AttributeId, Strings.GainImbalance, numericValueFormatter);
        }

        /// <summary>
        /// Skew is shown in degrees with three significant digits and defaults to 0.
        /// </summary>
        private IDoubleAttribute CreateIQSkewAttribute()
        {
            var numericValueFormatter = NumericValueFormatterFactory.CreateSignificantDigitsDoubleValueFormatter(UnitsFactory.CreateMetricUnits(Units.Degrees), 3, true);
            return AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.MonitorModeReadOnly, UpdateBehavior.OnSet, new HelpSource(HelpIdentifier.IQSkew), double.MinValue, double.MaxValue, 0, _arbAttributesInfo.IQSkewAttributeInfo.AttributeId, Strings.IQSkew, numericValueFormatter);
        }

        /// <summary>
        /// When _arbConfigurationAttributes is null, which happens only while a constructor runs,
        /// this builds the list; otherwise it returns the stored list. The list holds the ten
        /// attributes that are not wrapped in an automatic configuration.
        /// </summary>
        private IEnumerable<IAttribute> CollectSynchronizedArbConfigurationAttributes()
        {
            if (_arbConfigurationAttributes != null)
                return _arbConfigurationAttributes;

            var arbConfigurationAttributes = new List<IAttribute>()
            {
                _arbSampleClockRateAttribute,
                _hostDmaBufferSizeAttribute,
                _iQSwapAttribute,
                _overflowErrorReportingAttribute,
                _iQImpairmentEnabledAttribute,
                OffsetUnitsAttribute,
                IOffsetAttribute,
                QOffsetAttribute,
                _gainImbalanceAttribute,
                _iQSkewAttribute
            };

            return arbConfigurationAttributes;
        }

        /// <summary>
        /// Follows the same rule: it builds the array only while the field is null. The array keeps
        /// all six configurations, including any marked not available.
        /// </summary>
        private IEnumerable<IAutoAttributeConfiguration> CollectAutoAttributeConfigurations()
        {
            if (_autoAttributeConfigurations != null)
                return _autoAttributeConfigurations;

            var autoAttributeConfigurations = new[]
            {
                ArbCarrierFrequencyAttributeConfiguration,
                _digitalGainAttributeConfiguration,
                _eventsDelayAttributeConfiguration,
                _absoluteDelayAttributeConfiguration,
                _relativeDelayAttributeConfiguration,
                _deviceInstantaneousBandwidthAttributeConfiguration,
            };

            return autoAttributeConfigurations;
        }

        /// <summary>
        /// Example: when the offset units go from Percent to Volts, both offsets get volt metric
        /// units, so the same numbers are then shown in volts. The casts need the concrete objects
        /// to be DoubleAttribute; any other type throws InvalidCastException.
        /// </summary>
        private void UpdateIOffsetAndQOffsetAttributesUnits()
        {
            var units = OffsetUnitsAttribute.CurrentValue;
            ((DoubleAttribute)IOffsetAttribute).Units = UnitsFactory.CreateMetricUnits(units);
            ((DoubleAttribute)QOffsetAttribute).Units = UnitsFactory.CreateMetricUnits(units);
        }

        /// <summary>
        /// Only carrier frequency and absolute delay depend on capabilities. The flags set here are
        /// what later hide these controls in the tier-two builders.
        /// </summary>
        private void MarkUnsupportedAttributesNotAvailable()
        {
            if (!_arbCapabilities.ArbCarrierFrequencySupported)
            {
                ArbCarrierFrequencyAttributeConfiguration.MarkNotAvailable();
            }
            if (!_arbCapabilities.AbsoluteDelaySupported)
            {
                _absoluteDelayAttributeConfiguration.MarkNotAvailable();
            }
        }

        /// <summary>
        /// Supplies the two overflow-reporting choices and their display labels. A value missing
        /// from this map is not offered as a choice.
        /// </summary>
        private static readonly IDictionary<OverflowErrorReporting, string> _overflowErrorReportingEnumValuePairs =
            new Dictionary<OverflowErrorReporting, string>()
            {
                {OverflowErrorReporting.Warning, RFSigGen.Resources.Strings.OverflowErrorReportingWarning},
                {OverflowErrorReporting.Disabled, RFSigGen.Resources.Strings.OverflowErrorReportingDisabled}
            };

        /// <summary>
        /// Supplies the offset-unit choices. The percent label comes from the shared framework
        /// resources and the volts label from this project's resources.
        /// </summary>
        private static readonly IDictionary<Units, string> _offsetUnitsEnumValuePairs =
            new Dictionary<Units, string>()
            {
                {Units.Percent, NationalInstruments.InstrumentFramework.Resources.Strings.PercentLabel},
                {Units.Volts, RFSigGen.Resources.Strings.Volts}
            };

        private readonly IArbCapabilities _arbCapabilities;
        private readonly IArbAttributesInfo _arbAttributesInfo;
        /// <summary>
        /// Like the other two cached lists below, this is null until the constructor assigns it,
        /// and the Collect methods rely on that null to know whether to build or reuse.
        /// </summary>
        private readonly IEnumerable<IAttribute> _allAttributes;
        private readonly IEnumerable<IAttribute> _arbConfigurationAttributes;
        private readonly IEnumerable<IAutoAttributeConfiguration> _autoAttributeConfigurations;
        private readonly IWaveformConfiguration _waveformConfiguration;
        private readonly IMarkerConfiguration _markerConfiguration;
        private readonly IDoubleAttribute _arbSampleClockRateAttribute;
        private readonly IAutoAttributeConfiguration _deviceInstantaneousBandwidthAttributeConfiguration;
        private readonly IIntegerAttribute _hostDmaBufferSizeAttribute;
        private readonly IBooleanAttribute _iQSwapAttribute;
        private readonly IEnumAttribute<OverflowErrorReporting> _overflowErrorReportingAttribute;
        private readonly IAutoAttributeConfiguration _digitalGainAttributeConfiguration;
        private readonly IAutoAttributeConfiguration _eventsDelayAttributeConfiguration;
        private readonly IAutoAttributeConfiguration _absoluteDelayAttributeConfiguration;
        private readonly IAutoAttributeConfiguration _relativeDelayAttributeConfiguration;
        private readonly IBooleanAttribute _iQImpairmentEnabledAttribute;
        private readonly IDoubleAttribute _gainImbalanceAttribute;
        private readonly IDoubleAttribute _iQSkewAttribute;
    }
}
