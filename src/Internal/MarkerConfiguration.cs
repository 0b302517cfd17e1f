/*
 * Holds the marker-event settings of the signal generator as five attribute objects and moves them
 * between the UI and the driver. The constructor builds each attribute from the ids in
 * IMarkerAttributesInfo and caches them in one list. Configure and Query walk that list in the
 * "marker0" context. Configure writes only changed attributes; Query reads all of them back and
 * reformats the pulse width when its units changed. The tier-two view shows the output behavior
 * first, then either the pulse fields or the toggle initial state depending on that behavior's
 * current value, so behavior is the only attribute reported as changing the layout.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    internal sealed class MarkerConfiguration : IMarkerConfiguration
    {
        /// <summary>
        /// Context specifier passed on every driver write and read, so Configure and Query always
        /// address the same marker.
        /// </summary>
        private const string Marker0 = "marker0";
        /// <summary>
        /// Significant digits for the pulse width while it is shown in seconds. Sample-clock-period
        /// units switch to default formatting with 0 digits instead.
        /// </summary>
        private const int PulseWidthAttributeDigits = 8;

        /// <summary>
        /// Prefixes allowed for pulse width in seconds. Used both when the attribute is created and
        /// whenever the units switch back to seconds.
        /// </summary>
        private static readonly IEnumerable<MetricPrefix> _secondsSupportedMetricPrefixes = new List<MetricPrefix>
        {
            MetricPrefix.Nano,
            MetricPrefix.Micro,
            MetricPrefix.Milli,
            MetricPrefix.NoMetricPrefix
        };

        /// <summary>
        /// Enum-to-display-string tables like this one are handed to CreateIntegerEnumAttribute to
        /// build each choice list.
        /// </summary>
        private static readonly IDictionary<Units, string> _pulseWidthUnitsEnumValuePairs = new Dictionary<Units, string>
        {
            { Units.Seconds, Strings.Seconds },
            { Units.SampleClockPeriods, Strings.SampleClockPeriods }
        };

        private static readonly IDictionary<MarkerEventOutputBehavior, string> _outputBehaviorEnumValuePairs = new Dictionary<MarkerEventOutputBehavior, string>
        {
            { MarkerEventOutputBehavior.Pulse, Strings.Pulse },
            { MarkerEventOutputBehavior.Toggle, Strings.Toggle }
        };

        private static readonly IDictionary<MarkerEventToggleInitialState, string> _toggleInitialStateEnumValuePairs = new Dictionary<MarkerEventToggleInitialState, string>
        {
            { MarkerEventToggleInitialState.DigitalHigh, Strings.DigitalHigh },
            { MarkerEventToggleInitialState.DigitalLow, Strings.DigitalLow }
        };

        /// <summary>
        /// Each terminal name maps to itself, so the text shown and the value stored are the same
        /// string. "Do not export" is also the attribute's default.
        /// </summary>
        private static readonly IDictionary<string, string> _exportMarkerEventOutputTerminalEnumValuePairs = new Dictionary<string, string>
        {
            { "Do not export", "Do not export" },
            { "PFI 0", "PFI 0" },
            { "PFI 1", "PFI 1" },
            { "PFI 4", "PFI 4" },
            { "PFI 5", "PFI 5" },
            { "PXI_Trig0", "PXI_Trig0" },
            { "PXI_Trig1", "PXI_Trig1" },
            { "PXI_Trig2", "PXI_Trig2" },
            { "PXI_Trig3", "PXI_Trig3" },
            { "PXI_Trig4", "PXI_Trig4" },
            { "PXI_Trig5", "PXI_Trig5" },
            { "PXI_Trig6", "PXI_Trig6" },
            { "PXIe DStar C", "PXIe DStar C" }
        };

        /// <summary>
        /// Built once by CollectSynchronizedAttributes and then reused by Configure, Query and
        /// later calls to CollectSynchronizedAttributes.
        /// </summary>
        private readonly IEnumerable<IAttribute> _markerConfigurationAttributes;

        private readonly IMarkerAttributesInfo _markerAttributesInfo;
        private readonly IEnumAttribute<MarkerEventOutputBehavior> _markerEventOutputBehaviorAttribute;
        private readonly IEnumAttribute<MarkerEventToggleInitialState> _markerEventToggleInitialStateAttribute;
        private readonly IDoubleAttribute _markerEventPulseWidthAttribute;
        private readonly IEnumAttribute<Units> _markerEventPulseWidthUnitsAttribute;

        /// <summary>
        /// Every attribute field must be assigned before CollectSynchronizedAttributes runs. The
        /// cache is still null at that point, so the list is built from these fields.
        /// </summary>
        public MarkerConfiguration(IMarkerAttributesInfo markerAttributesInfo)
        {
            _markerAttributesInfo = markerAttributesInfo;
            _markerEventPulseWidthAttribute = CreateMarkerEventPulseWidthAttribute();
            _markerEventPulseWidthUnitsAttribute = CreateMarkerEventPulseWidthUnitsAttribute();
            _markerEventToggleInitialStateAttribute = CreateMarkerEventToggleInitialStateAttribute();
            _markerEventOutputBehaviorAttribute = CreateMarkerEventOutputBehaviorAttribute();
            ExportMarkerEventOutputTerminalAttribute = CreateExportMarkerEventOutputTerminalAttribute();

            _markerConfigurationAttributes = CollectSynchronizedAttributes();
        }

        /// <summary>
        /// Shares the attributes-info reference but calls Duplicate or DuplicateEnum on each
        /// attribute. Because the new instance's cache starts null, its list is built from the
        /// duplicates rather than the clone's attributes.
        /// </summary>
        private MarkerConfiguration(MarkerConfiguration clone)
        {
            _markerAttributesInfo = clone._markerAttributesInfo;
            _markerEventPulseWidthAttribute = clone._markerEventPulseWidthAttribute.Duplicate();
            _markerEventPulseWidthUnitsAttribute = clone._markerEventPulseWidthUnitsAttribute.DuplicateEnum();
            _markerEventToggleInitialStateAttribute = clone._markerEventToggleInitialStateAttribute.DuplicateEnum();
            _markerEventOutputBehaviorAttribute = clone._markerEventOutputBehaviorAttribute.DuplicateEnum();
            ExportMarkerEventOutputTerminalAttribute = clone.ExportMarkerEventOutputTerminalAttribute.DuplicateEnum();

            _markerConfigurationAttributes = CollectSynchronizedAttributes();
        }

        public IEnumAttribute<string> ExportMarkerEventOutputTerminalAttribute { get; }

        /// <summary>
        /// Always true: no marker setting has to be filled in before the configuration counts as
        /// complete.
        /// </summary>
        public bool IsInstrumentConfigurationComplete => true;

        /// <summary>
        /// The export terminal attribute is never added to this group; only behavior-dependent
        /// items are.
        /// </summary>
        public void AddTierTwoViewModelAttributes(ITierTwoViewModelAttributeBuilder builder)
        {
            using (builder.AddGroup(Strings.MarkerSectionLabel))
            {
                builder.AddItem(_markerEventOutputBehaviorAttribute.CreateViewModelAttribute(builder.AttributeUpdater, builder.Parent));
                // With Pulse, the units item is added before the width item. With Toggle, only the
                // initial state is added. Any other behavior value adds nothing past the behavior
                // item.
                if (_markerEventOutputBehaviorAttribute.CurrentValue == MarkerEventOutputBehavior.Pulse)
                {
                    builder.AddItem(_markerEventPulseWidthUnitsAttribute.CreateViewModelAttribute(builder.AttributeUpdater, builder.Parent));
                    builder.AddItem(_markerEventPulseWidthAttribute.CreateViewModelAttribute(builder.AttributeUpdater, builder.Parent));
                }

                if (_markerEventOutputBehaviorAttribute.CurrentValue == MarkerEventOutputBehavior.Toggle)
                {
                    builder.AddItem(_markerEventToggleInitialStateAttribute.CreateViewModelAttribute(builder.AttributeUpdater, builder.Parent));
                }
            }
        }

        public IMarkerConfiguration Duplicate()
        {
            return new MarkerConfiguration(this);
        }

        IRFSigGenConfiguration IRFSigGenConfiguration.Duplicate()
        {
            return Duplicate();
        }

        /// <summary>
        /// Only output behavior decides which items AddTierTwoViewModelAttributes adds, so changing
        /// it is the one change that calls for a rebuilt layout.
        /// </summary>
        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange()
        {
            return _markerEventOutputBehaviorAttribute.ToEnumerable();
        }

        /// <summary>
        /// Returns the cached list once it exists. Otherwise it builds a new list in fixed order,
        /// which Configure and Query follow: pulse width units come before pulse width, and output
        /// behavior after both.
        /// </summary>
        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            if (_markerConfigurationAttributes != null)
            {
                return _markerConfigurationAttributes;
            }

            return new List<IAttribute>
            {
                _markerEventPulseWidthUnitsAttribute,
                _markerEventPulseWidthAttribute,
                _markerEventToggleInitialStateAttribute,
                _markerEventOutputBehaviorAttribute,
                ExportMarkerEventOutputTerminalAttribute
            };
        }

        /// <summary>
        /// Intentionally empty: marker settings contribute nothing to the tier-one settings panel.
        /// </summary>
        public void AddTierOneSettingsPanelViewModelAttributes(ISettingsPanelViewModelAttributeBuilder builder, IChannelViewModel channelViewModel)
        {
        }

        /// <summary>
        /// No marker attribute is offered for TestStand export.
        /// </summary>
        public IEnumerable<IAttributeDisplayInformation> CollectAttributesForTestStandExport()
        {
            return Enumerable.Empty<IAttributeDisplayInformation>();
        }

        /// <summary>
        /// Writes the changed marker attributes in the marker 0 context, the one Query reads them
        /// from.
        /// </summary>
        public void Configure(IDriverOperations driverOperations, IChannelParameters channelParameters, IEnumerable<IAttribute> changedAttributes)
        {
            // Writes only cached attributes that implement IDriverAttribute and also appear in
            // changedAttributes. Entries of changedAttributes outside this configuration are
            // ignored, and an empty sequence writes nothing.
            foreach (IDriverAttribute attribute in _markerConfigurationAttributes.OfType<IDriverAttribute>().Where(changedAttributes.Contains))
            {
                attribute.Configure(driverOperations, channelParameters, Marker0);
            }
        }

        public void Query(IDriverOperations driverOperations, IChannelParameters channelParameters, BatchedAttributeSetter attributeSetter, bool queryDesired, bool logDebugControlConfiguration)
        {
            // Reads every driver attribute in list order, forwarding queryDesired so either
            // desired or current values are read.
            foreach (IDriverAttribute attribute in _markerConfigurationAttributes.OfType<IDriverAttribute>())
            {
                attribute.Query(driverOperations, channelParameters, queryDesired, Marker0);
            }

            // Reformatting runs only when reading back the units reports a change, so the pulse
            // width display follows the units the driver now holds.
            if (_markerEventPulseWidthUnitsAttribute.Changed)
            {
                UpdatePulseWidthAttributeUnitAndFormatting();
            }
        }

        public void ResetUIOnlyAttributes()
        {
        }

        /// <summary>
        /// Seconds gets metric prefixes and 8 significant digits in write-only formatting; sample
        /// clock periods become unitless with default formatting and 0 digits. Any other Units
        /// value leaves the formatter as it was.
        /// </summary>
        private void UpdatePulseWidthAttributeUnitAndFormatting()
        {
            if (_markerEventPulseWidthUnitsAttribute.CurrentValue == Units.Seconds)
            {
                _markerEventPulseWidthAttribute.ValueFormatter.Units = UnitsFactory.CreateMetricUnits(Units.Seconds, _secondsSupportedMetricPrefixes);
                _markerEventPulseWidthAttribute.UpdateFormatting(DoubleFormattingMode.WriteOnlyFormatting, PulseWidthAttributeDigits);
            }
            else if (_markerEventPulseWidthUnitsAttribute.CurrentValue == Units.SampleClockPeriods)
            {
                _markerEventPulseWidthAttribute.ValueFormatter.Units = UnitsFactory.CreateMetricUnits(Units.None);
                _markerEventPulseWidthAttribute.UpdateFormatting(DoubleFormattingMode.DefaultFormatting, 0);
            }
        }

        private IDoubleAttribute CreateMarkerEventPulseWidthAttribute()
        {
            // Starts with seconds formatting to match the units attribute's default of
            // Units.Seconds, so no reformat is needed until the units change.
            var markerPulseWidthValueFormatter = NumericValueFormatterFactory.CreateSignificantDigitsDoubleValueFormatter(UnitsFactory.CreateMetricUnits(Units.Seconds, _secondsSupportedMetricPrefixes), PulseWidthAttributeDigits);

            // Monitor-mode read-only with immediate updates, like every marker attribute built
            // here. The id comes from the marker info's pulse width entry.
            return AttributeFactory.CreateDoubleAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.Immediate,
                new HelpSource(HelpIdentifier.MarkerEventPulseWidth),
                double.MinValue,
                double.MaxValue,
                2e-7,
                _markerAttributesInfo.MarkerEventPulseWidthAttributeInfo.AttributeId,
                Strings.PulseWidth,
                markerPulseWidthValueFormatter);
        }

        private IEnumAttribute<Units> CreateMarkerEventPulseWidthUnitsAttribute()
        {
            // Defaults to Units.Seconds, which agrees with the initial pulse width formatter.
            return AttributeFactory.CreateIntegerEnumAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.Immediate,
                new HelpSource(HelpIdentifier.MarkerEventPulseWidthUnits),
                _pulseWidthUnitsEnumValuePairs,
                _markerAttributesInfo.MarkerEventPulseWidthUnitsAttributeInfo,
                Units.Seconds,
                Strings.PulseWidthUnits,
                false);
        }

        private IEnumAttribute<MarkerEventToggleInitialState> CreateMarkerEventToggleInitialStateAttribute()
        {
            // Defaults to DigitalLow; it is shown only while output behavior is Toggle.
            return AttributeFactory.CreateIntegerEnumAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.Immediate,
                new HelpSource(HelpIdentifier.MarkerEventToggleInitialState),
                _toggleInitialStateEnumValuePairs,
                _markerAttributesInfo.MarkerEventToggleInitialStateAttributeInfo,
                MarkerEventToggleInitialState.DigitalLow,
                Strings.ToggleInitialState,
                false);
        }

        private IEnumAttribute<MarkerEventOutputBehavior> CreateMarkerEventOutputBehaviorAttribute()
        {
            // Defaults to Pulse, so a fresh configuration shows the pulse width units and width in
            // the tier-two view.
            return AttributeFactory.CreateIntegerEnumAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.Immediate,
                new HelpSource(HelpIdentifier.MarkerEventOutputBehavior),
                _outputBehaviorEnumValuePairs,
                _markerAttributesInfo.MarkerEventOutputBehaviorAttributeInfo,
                MarkerEventOutputBehavior.Pulse,
                Strings.OutputBehavior,
                false);
        }

        private IEnumAttribute<string> CreateExportMarkerEventOutputTerminalAttribute()
        {
            // A string enum rather than an integer enum; its default "Do not export" is one of the
            // keys of the terminal table.
            return AttributeFactory.CreateStringEnumAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.Immediate,
                new HelpSource(HelpIdentifier.ExportMarkerEventOutputTerminal),
                _exportMarkerEventOutputTerminalEnumValuePairs,
                _markerAttributesInfo.ExportMarkerEventOutputTerminalAttributeInfo,
                "Do not export",
                Strings.ExportMarkerEventOutputTerminal,
                false);
        }
    }
}
