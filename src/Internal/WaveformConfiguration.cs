/*
 * Exposes the arbitrary-waveform settings of a signal generator channel as attributes, builds
 * their settings-panel rows, writes changes to the driver and reads the driver state back.
 * Configure applies a changed selection first, then a file load or new waveform, then a delete,
 * and finally writes the changed per-waveform settings in the selected waveform's context. Query
 * rebuilds the waveform list, reads the file path, and then either reads the per-waveform settings
 * or resets them. UpdateWaveformAttributeAccess recomputes which controls are enabled from the
 * selection and from a generation-mode flag. Marker 0 appears either as an on/off switch for one
 * event at sample 0 or, for any other event pattern, as read-only text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using NationalInstruments.InstrumentFramework.Constants;
using NationalInstruments.InstrumentFramework.Controls;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;
using Newtonsoft.Json.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    ///     Controls the waveform generation settings of the RFSG plugin.
    ///     <br />
    ///     For more information see RFSIG-945.
    /// </summary>
    internal sealed partial class WaveformConfiguration : IWaveformConfiguration, IRFSigGenConfiguration, IConfigurationExchange
    {
        /// <summary>
        /// Read for PAPR support, both when building the tier-two panel and when marking PAPR not
        /// available at construction.
        /// </summary>
        private readonly IArbCapabilities _arbCapabilities;
        /// <summary>
        /// Cached result of CollectSynchronizedAttributes; it stays null until the constructor
        /// assigns it, and that null is what makes the method build the list instead of returning
        /// the cache.
        /// </summary>
        private readonly IEnumerable<IAttribute> _allAttributes;
        private readonly IDoubleAttribute _iQRateAttribute;
        private readonly IDoubleAttribute _runtimeScalingAttribute;
        private readonly IDoubleAttribute _signalBandwidthAttribute;
        private readonly IStringAttribute _burstStartLocationsAttribute;
        private readonly IStringAttribute _burstStopLocationsAttribute;
        private readonly IWaveformAttributesInfo _waveformAttributesInfo;
        /// <summary>
        /// Cached per-waveform attributes: IQ rate, signal bandwidth, PAPR, runtime scaling and
        /// blanking. Configure writes these in the selected waveform's context, and the access and
        /// reset methods act on them as a group.
        /// </summary>
        private readonly IEnumerable<IDriverAttribute> _waveformAttributes;
        private readonly IEnumAttribute<WaveformBlanking> _blankingAttribute;
        private readonly IEnumAttribute<MarkerZeroSampleZero> _markerZeroSampleZeroAttribute;
        private readonly IStringAttribute _markerZeroEventLocationsAttribute;
        private readonly IBooleanAttribute _deleteWaveformAttribute;

        /// <summary>
        /// Maps each blanking value to its display label, so the blanking control lists exactly
        /// these two choices.
        /// </summary>
        private static readonly IDictionary<WaveformBlanking, string> _blankingEnumValuePairs =
            new Dictionary<WaveformBlanking, string>
            {
                { WaveformBlanking.Disabled, Strings.WaveformBlankingDisabled },
                { WaveformBlanking.Enabled, Strings.WaveformBlankingEnabled }
            };

        /// <summary>
        /// Display labels for the two states of the marker 0 at sample 0 switch.
        /// </summary>
        private static readonly IDictionary<MarkerZeroSampleZero, string> _markerZeroSampleZeroEnumValuePairs =
            new Dictionary<MarkerZeroSampleZero, string>
            {
                { MarkerZeroSampleZero.Disabled, Strings.MarkerZeroSampleZeroDisabled },
                { MarkerZeroSampleZero.Enabled, Strings.MarkerZeroSampleZeroEnabled }
            };

        private static readonly string _noMarkerLocations = string.Empty;

        /// <summary>
        /// Set by UpdateWaveformControlsAccessForGenerationMode. While it is false, the selector,
        /// the file path and all per-waveform controls are disabled whatever the selection is.
        /// </summary>
        private bool _waveformControlsEnabledForGenerationMode = true;

        /// <summary>
        ///     Initializes a new instance of the <see cref="WaveformConfiguration" /> class.
        /// </summary>
        /// <param name="waveformAttributesInfo">The waveform attributes' global and waveform context names.</param>
        /// <param name="arbCapabilities">The nullable Arb capabilities of the instrument.</param>
        public WaveformConfiguration(IWaveformAttributesInfo waveformAttributesInfo, IArbCapabilities arbCapabilities)
        {
            // The attribute info and capabilities must be stored before the Create calls below,
            // because those calls read the context IDs and the PAPR support flag.
            _waveformAttributesInfo = waveformAttributesInfo;
            _arbCapabilities = arbCapabilities;
            FilePathAttribute = CreateFilePathAttribute();
            SelectedWaveformAttribute = CreateSelectedWaveformAttribute();
            _iQRateAttribute = CreateIQRateAttribute();
            _signalBandwidthAttribute = CreateSignalBandwidthAttribute();
            PaprAttribute = CreatePaprAttribute();
            _runtimeScalingAttribute = CreateRuntimeScalingAttribute();
            _markerZeroSampleZeroAttribute = CreateMarkerZeroSampleZeroAttribute();
            _markerZeroEventLocationsAttribute = CreateMarkerZeroEventLocations();
            AddWaveformAttribute = CreateAddWaveformAttribute();
            _deleteWaveformAttribute = CreateDeleteWaveformAttribute();
            _blankingAttribute = CreateBlankingAttribute();
            _burstStartLocationsAttribute = CreateBurstStartLocationsAttribute();
            _burstStopLocationsAttribute = CreateBurstStopLocationsAttribute();
            // Runs after PaprAttribute exists. Without PAPR support the attribute is marked not
            // available once here and is also left out of the tier-two panel.
            MarkUnsupportedAttributesNotAvailable();
            // The waveform list must be built before the full list. At this point both cache
            // fields are still null, so each Collect call builds a fresh list from the attributes
            // created above.
            _waveformAttributes = CollectSynchronizedWaveformAttributes();
            _allAttributes = CollectSynchronizedAttributes();
        }

        /// <summary>
        /// Copy constructor used by Duplicate. The capabilities and attribute info are shared with
        /// the source, and every attribute is duplicated so that the copy can be changed
        /// independently.
        /// </summary>
        private WaveformConfiguration(WaveformConfiguration clone)
        {
            _waveformControlsEnabledForGenerationMode = clone._waveformControlsEnabledForGenerationMode;
            _waveformAttributesInfo = clone._waveformAttributesInfo;
            _arbCapabilities = clone._arbCapabilities;
            FilePathAttribute = (IFilePathAttribute)clone.FilePathAttribute.Duplicate();
            SelectedWaveformAttribute = clone.SelectedWaveformAttribute.Duplicate();
            _iQRateAttribute = clone._iQRateAttribute.Duplicate();
            _signalBandwidthAttribute = clone._signalBandwidthAttribute.Duplicate();
            PaprAttribute = clone.PaprAttribute.Duplicate();
            _runtimeScalingAttribute = clone._runtimeScalingAttribute.Duplicate();
            _markerZeroSampleZeroAttribute = clone._markerZeroSampleZeroAttribute.Duplicate();
            _markerZeroEventLocationsAttribute = clone._markerZeroEventLocationsAttribute.Duplicate();
            AddWaveformAttribute = clone.AddWaveformAttribute.Duplicate();
            _deleteWaveformAttribute = clone._deleteWaveformAttribute.Duplicate();
            // Blanking goes through DuplicateEnum instead of Duplicate, so the copy is still typed
            // as an enum attribute over WaveformBlanking.
            _blankingAttribute = clone._blankingAttribute.DuplicateEnum();
            _burstStartLocationsAttribute = clone._burstStartLocationsAttribute.Duplicate();
            _burstStopLocationsAttribute = clone._burstStopLocationsAttribute.Duplicate();
            // The cache fields of the new instance are still null here, so these calls rebuild
            // both lists from the duplicated attributes rather than reusing the source's lists.
            _waveformAttributes = CollectSynchronizedWaveformAttributes();
            _allAttributes = CollectSynchronizedAttributes();
        }

        /// <inheritdoc />
        public bool IsInstrumentConfigurationComplete => !IsNoWaveformSelected();

        /// <summary>
        ///     Gets the selected waveform attribute.
        /// </summary>
        /// <value>The selected waveform attribute.</value>
        public IEnumAttribute<string> SelectedWaveformAttribute { get; }

        /// <summary>
        ///     Gets the file path attribute.
        /// </summary>
        /// <value>The file path attribute.</value>
        public IFilePathAttribute FilePathAttribute { get; }

        internal IDoubleAttribute PaprAttribute { get; }

        internal IBooleanAttribute AddWaveformAttribute { get; }

        /// <summary>
        /// Marker 0 plus markers 1 to 3. Only the debug logging loop in
        /// QueryMarkerWaveformAttributes walks all of them; the rest of the class handles marker 0
        /// only.
        /// </summary>
        internal int NumberOfMarkers => 4;

        /// <inheritdoc />
        public void AddTierOneSettingsPanelViewModelAttributes(
            ISettingsPanelViewModelAttributeBuilder builder,
            IChannelViewModel channelViewModel)
        {
            // Tier one gets two rows: the waveform selector with its add and delete triggers, then
            // the file path view.
            using (builder.AddRow())
            {
                // The factory delays building the view until the panel asks for it. The add and
                // delete booleans are passed in so the view can set them as triggers, which
                // Configure then sees in changedAttributes.
                builder.AddCustomItem(
                    new CustomVisualFactory(
                        () => channelViewModel.CreateSelectedWaveformViewForTierOne(
                            SelectedWaveformAttribute,
                            FilePathAttribute,
                            AddWaveformAttribute,
                            _deleteWaveformAttribute)));
            }

            using (builder.AddRow())
            {
                builder.AddCustomItem(
                    new CustomVisualFactory(() => channelViewModel.CreateFilePathViewForTierOne(FilePathAttribute)));
            }
        }

        /// <inheritdoc />
        public void AddTierTwoViewModelAttributes(
            ITierTwoViewModelAttributeBuilder builder,
            IAttributeUpdateStrategy updateStrategy,
            IChannelViewModel channelViewModel,
            IEnumAttribute<string> exportMarkerEventOutputTerminalAttribute)
        {
            // Both custom rows take their fixed height from the shared TierTwoRowHeight resource.
            builder.AddCustomItem(
                new CustomVisualFactory(
                    () => channelViewModel.CreateSelectedWaveformViewForTierTwo(
                        SelectedWaveformAttribute,
                        FilePathAttribute,
                        AddWaveformAttribute,
                        _deleteWaveformAttribute)),
                (GridLength)InstrumentPanelsResources.Instance["TierTwoRowHeight"]);
            builder.AddCustomItem(
                new CustomVisualFactory(() => channelViewModel.CreateFilePathViewForTierTwo(FilePathAttribute)),
                (GridLength)InstrumentPanelsResources.Instance["TierTwoRowHeight"]);

            builder.AddItem(_iQRateAttribute.CreateViewModelAttribute(updateStrategy, builder.Parent));
            builder.AddItem(_signalBandwidthAttribute.CreateViewModelAttribute(updateStrategy, builder.Parent));
            // PAPR gets a row only when the instrument supports it. On other instruments the
            // attribute still exists and is still queried, but it was marked not available at
            // construction.
            if (_arbCapabilities.WaveformPaprSupported)
            {
                builder.AddItem(PaprAttribute.CreateViewModelAttribute(updateStrategy, builder.Parent));
            }

            builder.AddItem(_runtimeScalingAttribute.CreateViewModelAttribute(updateStrategy, builder.Parent));
            // Availability is set by UpdateMarkerZeroSampleZeroAttribute. The switch is shown only
            // when marker 0 has no events or a single event at 0; any other pattern shows the
            // read-only location text instead. Both attributes are listed in
            // GetAttributesCausingLayoutChange so this choice is made again when availability
            // changes.
            if (_markerZeroSampleZeroAttribute.Available)
            {
                builder.AddItem(
                    _markerZeroSampleZeroAttribute.CreateEnumViewModelAttribute(
                        updateStrategy,
                        builder.Parent,
                        Strings.MarkerZeroSampleZero,
                        EnumControlType.ComboBox));
            }
            else
            {
                builder.AddItem(
                    _markerZeroEventLocationsAttribute.CreateReadOnlyStringViewModelAttribute(
                        updateStrategy,
                        builder.Parent,
                        Strings.MarkerZeroEventLocations,
                        StringControlType.TextBox,
                        ViewModelAttributeOptions.CopyTextOption));
            }

            // The export terminal attribute belongs to the caller, so it uses the builder's own
            // updater instead of updateStrategy.
            builder.AddItem(
                exportMarkerEventOutputTerminalAttribute.CreateViewModelAttribute(
                    builder.AttributeUpdater,
                    builder.Parent));

            builder.AddItem(_blankingAttribute.CreateViewModelAttribute(updateStrategy, builder.Parent));

            // The burst locations are read-only text filled by Query. CopyTextOption lets the user
            // copy the comma-separated list.
            builder.AddItem(
                _burstStartLocationsAttribute.CreateReadOnlyStringViewModelAttribute(
                    updateStrategy,
                    builder.Parent,
                    Strings.WaveformBurstStartLocations,
                    StringControlType.TextBox,
                    ViewModelAttributeOptions.CopyTextOption));
            builder.AddItem(
                _burstStopLocationsAttribute.CreateReadOnlyStringViewModelAttribute(
                    updateStrategy,
                    builder.Parent,
                    Strings.WaveformBurstStopLocations,
                    StringControlType.TextBox,
                    ViewModelAttributeOptions.CopyTextOption));
        }

        /// <inheritdoc />
        public IEnumerable<IAttributeDisplayInformation> CollectAttributesForTestStandExport() =>
            Enumerable.Empty<IAttributeDisplayInformation>();

        /// <inheritdoc />
        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            // After construction this always returns the cached list, so callers share one list
            // that stays the same for the life of the instance.
            if (_allAttributes != null)
            {
                return _allAttributes;
            }

            // UI and trigger attributes that are not written per waveform context. The
            // per-waveform attributes are appended after them.
            List<IAttribute> attributes = new List<IAttribute>
            {
                FilePathAttribute,
                SelectedWaveformAttribute,
                AddWaveformAttribute,
                _deleteWaveformAttribute,
                _markerZeroSampleZeroAttribute,
                _markerZeroEventLocationsAttribute,
                _burstStartLocationsAttribute,
                _burstStopLocationsAttribute
            };

            attributes.AddRange(CollectSynchronizedWaveformAttributes());
            return attributes;
        }

        /// <inheritdoc />
        public void Configure(IDriverOperations driverOperations, IChannelParameters channelParameters,
            IEnumerable<IAttribute> changedAttributes)
        {
            // The order matters. The selection is written first so that a file load in the same
            // batch overrides the newly selected waveform. The delete runs after the load.
            // Per-waveform settings are written last, in the context of the waveform that is
            // selected at that point.
            try
            {
                ConfigureSelectedWaveformAttribute(driverOperations, channelParameters, changedAttributes);
                ConfigureFilePathAttribute(driverOperations, channelParameters, changedAttributes);
                // DeleteSelectedWaveform changes only the driver's selection.
                // SelectedWaveformAttribute keeps the deleted name until the next Query, so the
                // checks below still see that name.
                if (changedAttributes.Contains(_deleteWaveformAttribute))
                {
                    DeleteSelectedWaveform(driverOperations, channelParameters);
                }

                if (!IsNoWaveformSelected())
                {
                    UpdateWaveformAttributeAccess();
                    ConfigureChangedWaveformAttributes(driverOperations, channelParameters, changedAttributes);
                }
            }
            finally
            {
                // In finally so that even when a driver call throws, an empty selection leaves the
                // settings showing no values and the controls disabled.
                if (IsNoWaveformSelected())
                {
                    ResetAllWaveformAttributeValues();
                    UpdateWaveformAttributeAccess();
                }
            }
        }

        /// <inheritdoc />
        public void Query(IDriverOperations driverOperations, IChannelParameters channelParameters,
            BatchedAttributeSetter attributeSetter, bool queryDesired, bool logDebugControlConfiguration)
        {
            // The selection is queried first because QueryFilePathAttribute and the per-waveform
            // queries read SelectedWaveformAttribute.CurrentValue.
            QuerySelectedWaveformAttribute(driverOperations, channelParameters.Source, logDebugControlConfiguration);
            QueryFilePathAttribute(driverOperations, channelParameters);
            // Access is updated before the values, so the controls are enabled or disabled for the
            // new selection whichever branch runs.
            UpdateWaveformAttributeAccess();
            if (IsNoWaveformSelected())
            {
                ResetAllWaveformAttributeValues();
            }
            else
            {
                QueryWaveformAttributes(
                    driverOperations,
                    channelParameters,
                    queryDesired,
                    logDebugControlConfiguration);
            }
        }

        IRFSigGenConfiguration IRFSigGenConfiguration.Duplicate()
        {
            return Duplicate();
        }

        /// <inheritdoc />
        public IWaveformConfiguration Duplicate()
        {
            return new WaveformConfiguration(this);
        }

        /// <inheritdoc />
        public void ExchangeConfiguration(IConfigurationLexicon lexicon, JContainer container, bool export)
        {
        }

        /// <inheritdoc />
        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange()
        {
            // These two decide whether the tier-two panel shows the marker switch or the read-only
            // location text, so a change to either one rebuilds the layout.
            return new IAttribute[] { _markerZeroEventLocationsAttribute, _markerZeroSampleZeroAttribute };
        }

        /// <inheritdoc />
        public void ResetUIOnlyAttributes()
        {
            return;
        }

        /// <inheritdoc />
        public void UpdateWaveformControlsAccessForGenerationMode(bool enabled)
        {
            // Stores the flag and then reapplies the access rules at once, so the controls follow
            // the generation mode without waiting for a Query.
            _waveformControlsEnabledForGenerationMode = enabled;
            UpdateWaveformAttributeAccess();
        }

        /// <summary>
        /// Reads the driver's selected name. Only an empty name that is also missing from the list
        /// is replaced by the no-waveform sentinel. A non-empty name that is not in the list is
        /// returned unchanged, and CreateWaveformDictionary adds an entry for it.
        /// </summary>
        private static string GetSelectedWaveform(
            IDriverOperations driverOperations,
            string source,
            IEnumerable<string> waveforms)
        {
            string selectedWaveform = driverOperations.GetSelectedWaveformOrEmpty(source);
            if (Equals(selectedWaveform.Length, 0) && !waveforms.Contains(selectedWaveform))
            {
                selectedWaveform = RFSigGen.Constants.NoWaveformSelected;
            }

            return selectedWaveform;
        }

        /// <summary>
        /// Builds the value-to-label map for the selector from the driver's waveform names. Each
        /// name gets a label from its file path, and waveforms with a non-empty path are counted
        /// for the debug log. waveforms must hold distinct names, since Dictionary.Add throws on a
        /// repeated key.
        /// </summary>
        private static Dictionary<string, string> CreateWaveformDictionary(
            IDriverOperations driverOperations,
            string source,
            string selectedWaveform,
            IEnumerable<string> waveforms,
            bool logDebugControlConfiguration)
        {
            var waveformDictionary = new Dictionary<string, string>();
            var waveformsWithFiles = 0;
            foreach (var waveform in waveforms)
            {
                var filePath = driverOperations.GetFilePathOrEmpty(source, waveform);
                waveformDictionary.Add(waveform, GetWaveformDisplayName(waveform, filePath));
                if (FilePathValid(filePath))
                {
                    waveformsWithFiles++;
                }
            }

            if (logDebugControlConfiguration)
            {
                RfsgCeipLogger.LogRfsgDebugControlWaveformConfiguration(waveforms.Count(), waveformsWithFiles);
            }

            // Makes sure the selected value is always a key of the map. The sentinel gets the
            // no-waveform label, a non-empty unlisted name gets its plain label, and an empty name
            // gets no entry.
            if (!waveforms.Contains(selectedWaveform))
            {
                if (WaveformConfigurationUtility.IsNoWaveformSelected(selectedWaveform))
                {
                    waveformDictionary.Add(selectedWaveform, Strings.NoWaveformSelected);
                }
                else
                {
                    if (!string.Equals(selectedWaveform, string.Empty))
                    {
                        waveformDictionary.Add(selectedWaveform, GetWaveformDisplayName(selectedWaveform, string.Empty));
                    }
                }
            }

            return waveformDictionary;
        }

        /// <summary>
        /// Example: waveform "wfmA" with path "C:\data\tone.tdms" gives "wfmA (tone)". With an
        /// empty path it gives "wfmA". An unnamed waveform always gets the shared unnamed label,
        /// whatever its path.
        /// </summary>
        private static string GetWaveformDisplayName(string waveform, string filePath)
        {
            if (WaveformConfigurationUtility.IsUnnamedWaveform(waveform))
            {
                return Strings.UnnamedWaveformName;
            }

            if (!FilePathValid(filePath))
            {
                return waveform;
            }

            var fileName = LongPath.GetFileNameWithoutExtension(filePath);
            return waveform + " (" + fileName + ")";
        }

        /// <summary>
        /// Only checks that the path is not empty. It does not check that the file exists.
        /// </summary>
        private static bool FilePathValid(string filePath)
        {
            return !filePath.Equals(string.Empty);
        }

        /// <summary>
        /// The initial path is empty. The file information is refreshed once, and the attribute is
        /// then marked clean so it starts without a pending change.
        /// </summary>
        private static IFilePathAttribute CreateFilePathAttribute()
        {
            var attribute = AttributeFactory.CreateFilePathAttribute(
                AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
                UpdateBehavior.Immediate | UpdateBehavior.ApplyCommit,
                new HelpSource(HelpIdentifier.WaveformFilePath),
                string.Empty);

            attribute.UpdateFilePathInformationAttribute(true, true);
            attribute.MarkClean();
            return attribute;
        }

        /// <summary>
        /// Example: locations 10 and 250.5 give "10, 250.5". An empty sequence gives the localized
        /// None text, which is different from the empty string that ResetAllWaveformAttributeValues
        /// writes when no waveform is selected.
        /// </summary>
        private static string GetBurstLocationsString(IEnumerable<double> burstLocations)
        {
            return burstLocations.Any() ? string.Join(", ", burstLocations) : Strings.None;
        }

        /// <summary>
        /// The bounds cover the whole double range, so the driver value is never clamped. The
        /// default is NaN, which is also the value written on reset, until a waveform is queried.
        /// The formatter shows samples per second with prefixes from kilo to tera.
        /// </summary>
        private IDoubleAttribute CreateIQRateAttribute()
        {
            var commonFrequencyPrefixes = new List<MetricPrefix>
            {
                MetricPrefix.Kilo,
                MetricPrefix.Mega,
                MetricPrefix.Giga,
                MetricPrefix.Tera
            };
            var iqRateValueFormatter =
                NumericValueFormatterFactory.CreateOnesPlaceDoubleValueFormatter(
                    UnitsFactory.CreateMetricUnits(Units.SamplesPerSecond, commonFrequencyPrefixes));
            // The two context IDs let the same attribute be read and written either globally or in
            // a single waveform's context; ConfigureChangedWaveformAttributes passes the selected
            // waveform's context.
            return AttributeFactory.CreateWaveformDoubleAttribute(
                AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
                UpdateBehavior.Immediate | UpdateBehavior.ApplyCommit,
                new HelpSource(HelpIdentifier.WaveformIQRate),
                double.MinValue,
                double.MaxValue,
                double.NaN,
                _waveformAttributesInfo.IQRateAttributeInfo.GlobalContextAttributeId,
                _waveformAttributesInfo.IQRateAttributeInfo.WaveformContextAttributeId,
                Strings.WaveformIQRate,
                iqRateValueFormatter);
        }

        /// <summary>
        /// PAPR uses the same full range and NaN default as the other per-waveform doubles,
        /// formatted in dB with two digits of precision.
        /// </summary>
        private IDoubleAttribute CreatePaprAttribute()
        {
            var dbValueFormatter =
                NumericValueFormatterFactory.CreateDigitsOfPrecisionDoubleValueFormatter(
                    UnitsFactory.CreateMetricUnits(Units.AmplitudeDb),
                    2);
            return AttributeFactory.CreateWaveformDoubleAttribute(
                AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
                UpdateBehavior.Immediate | UpdateBehavior.ApplyCommit,
                new HelpSource(HelpIdentifier.WaveformPapr),
                double.MinValue,
                double.MaxValue,
                double.NaN,
                _waveformAttributesInfo.PaprAttributeInfo.GlobalContextAttributeId,
                _waveformAttributesInfo.PaprAttributeInfo.WaveformContextAttributeId,
                Strings.WaveformPapr,
                dbValueFormatter);
        }

        /// <summary>
        /// Runtime scaling is built like PAPR: same dB formatter, full double range and NaN
        /// default, but with its own help topic and context IDs.
        /// </summary>
        private IDoubleAttribute CreateRuntimeScalingAttribute()
        {
            var dbValueFormatter =
                NumericValueFormatterFactory.CreateDigitsOfPrecisionDoubleValueFormatter(
                    UnitsFactory.CreateMetricUnits(Units.AmplitudeDb),
                    2);
            return AttributeFactory.CreateWaveformDoubleAttribute(
                AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
                UpdateBehavior.Immediate | UpdateBehavior.ApplyCommit,
                new HelpSource(HelpIdentifier.WaveformRuntimeScaling),
                double.MinValue,
                double.MaxValue,
                double.NaN,
                _waveformAttributesInfo.RuntimeScalingAttributeInfo.GlobalContextAttributeId,
                _waveformAttributesInfo.RuntimeScalingAttributeInfo.WaveformContextAttributeId,
                Strings.WaveformRuntimeScaling,
                dbValueFormatter);
        }

        /// <summary>
        /// Signal bandwidth is shown in hertz, using the prefix set shared by the hertz attributes.
        /// </summary>
        private IDoubleAttribute CreateSignalBandwidthAttribute()
        {
            var hzValueFormatter =
                NumericValueFormatterFactory.CreateOnesPlaceDoubleValueFormatter(
                    UnitsFactory.CreateMetricUnits(
                        Units.Hertz,
                        UnitPrefixes.SupportedPrefixesForHertzAttributes));
            return AttributeFactory.CreateWaveformDoubleAttribute(
                AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
                UpdateBehavior.Immediate | UpdateBehavior.ApplyCommit,
                new HelpSource(HelpIdentifier.WaveformSignalBandwidth),
                double.MinValue,
                double.MaxValue,
                double.NaN,
                _waveformAttributesInfo.SignalBandwidthAttributeInfo.GlobalContextAttributeId,
                _waveformAttributesInfo.SignalBandwidthAttributeInfo.WaveformContextAttributeId,
                Strings.WaveformSignalBandwidth,
                hzValueFormatter);
        }

        /// <summary>
        /// An integer-backed enum that starts Disabled. Its driver attribute IDs come from the
        /// blanking info, and QueryWaveformAttributes reads it with the selected waveform's
        /// context.
        /// </summary>
        private IEnumAttribute<WaveformBlanking> CreateBlankingAttribute()
        {
            return AttributeFactory.CreateIntegerEnumAttribute(
                AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
                UpdateBehavior.Immediate | UpdateBehavior.ApplyCommit,
                new HelpSource(HelpIdentifier.WaveformBlanking),
                _blankingEnumValuePairs,
                _waveformAttributesInfo.BlankingAttributeInfo,
                WaveformBlanking.Disabled,
                Strings.WaveformBlanking);
        }

        /// <summary>
        /// Always read-only. Only QueryBurstStartLocations and the reset write it.
        /// </summary>
        private IStringAttribute CreateBurstStartLocationsAttribute()
        {
            return AttributeFactory.CreateStringAttribute(
                AttributeAccessBehavior.AlwaysReadOnly,
                UpdateBehavior.Immediate | UpdateBehavior.ApplyCommit,
                new HelpSource(HelpIdentifier.WaveformBurstStartLocations),
                string.Empty);
        }

        private IStringAttribute CreateBurstStopLocationsAttribute()
        {
            return AttributeFactory.CreateStringAttribute(
                AttributeAccessBehavior.AlwaysReadOnly,
                UpdateBehavior.Immediate | UpdateBehavior.ApplyCommit,
                new HelpSource(HelpIdentifier.WaveformBurstStopLocations),
                string.Empty);
        }

        /// <summary>
        /// Starts with the no-waveform sentinel as its only choice and current value, so
        /// IsInstrumentConfigurationComplete is false until a Query finds a selected waveform.
        /// </summary>
        private IEnumAttribute<string> CreateSelectedWaveformAttribute()
        {
            Dictionary<string, string> valuePairs =
                new Dictionary<string, string> { { RFSigGen.Constants.NoWaveformSelected, Strings.NoWaveformSelected } };
            return AttributeFactory.CreateEnumAttribute(
                AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
                UpdateBehavior.Immediate | UpdateBehavior.ApplyCommit,
                new HelpSource(HelpIdentifier.SelectedWaveform),
                valuePairs,
                RFSigGen.Constants.NoWaveformSelected);
        }

        /// <summary>
        /// Starts Disabled and available. Query then makes it available or not from marker 0's
        /// actual event locations.
        /// </summary>
        private IEnumAttribute<MarkerZeroSampleZero> CreateMarkerZeroSampleZeroAttribute()
        {
            return AttributeFactory.CreateEnumAttribute(
                AttributeAccessBehavior.MonitorModeOrInactiveInControllerModeReadOnly,
                UpdateBehavior.Immediate | UpdateBehavior.ApplyCommit,
                new HelpSource(HelpIdentifier.MarkerZeroSampleZero),
                _markerZeroSampleZeroEnumValuePairs,
                MarkerZeroSampleZero.Disabled);
        }

        private IStringAttribute CreateMarkerZeroEventLocations()
        {
            return AttributeFactory.CreateStringAttribute(
                AttributeAccessBehavior.AlwaysReadOnly,
                UpdateBehavior.Immediate | UpdateBehavior.ApplyCommit,
                new HelpSource(HelpIdentifier.MarkerZeroEventLocations),
                string.Empty);
        }

        /// <summary>
        /// A trigger, not a setting. When it is in changedAttributes together with the file path,
        /// ConfigureFilePathAttribute adds a new waveform instead of overwriting the selected one.
        /// </summary>
        private IBooleanAttribute CreateAddWaveformAttribute()
        {
            return AttributeFactory.CreateBooleanAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.Immediate | UpdateBehavior.ApplyCommit,
                new HelpSource(),
                false);
        }

        /// <summary>
        /// A trigger. When it appears in changedAttributes, Configure clears the selected waveform
        /// and moves the driver selection to a neighbouring name.
        /// </summary>
        private IBooleanAttribute CreateDeleteWaveformAttribute()
        {
            return AttributeFactory.CreateBooleanAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.Immediate | UpdateBehavior.ApplyCommit,
                new HelpSource(),
                false);
        }

        /// <summary>
        /// Returns the cached list once it is set. Before that it builds a new list of the five
        /// per-waveform attributes; PAPR is included even when it is not supported.
        /// </summary>
        private IEnumerable<IDriverAttribute> CollectSynchronizedWaveformAttributes()
        {
            return _waveformAttributes ?? new List<IDriverAttribute>
            {
                _iQRateAttribute, _signalBandwidthAttribute, PaprAttribute, _runtimeScalingAttribute, _blankingAttribute
            };
        }

        private void ConfigureFilePathAttribute(
            IDriverOperations driverOperations,
            IChannelParameters channelParameters,
            IEnumerable<IAttribute> changedAttributes)
        {
            // Runs only when the path itself changed. An add trigger without a path change does
            // nothing here.
            if (!changedAttributes.Contains(FilePathAttribute))
            {
                return;
            }

            // An empty path loads nothing; only the file information is refreshed.
            if (string.IsNullOrEmpty(FilePathAttribute.CurrentValue))
            {
                FilePathAttribute.UpdateFilePathInformationAttribute(true, true);
                return;
            }

            if (changedAttributes.Contains(AddWaveformAttribute))
            {
                // The new waveform is named by GetNextWaveformName from the selector's current
                // keys, so it cannot clash with a name already shown.
                driverOperations.AddNewWaveform(channelParameters.Source, GetNextWaveformName(), FilePathAttribute.CurrentValue);
            }
            else
            {
                OverrideSelectedWaveform(driverOperations, channelParameters);
            }

            RfsgCeipLogger.LogRfsgArbWaveformLoad();
        }

        /// <summary>
        /// Replaces the selected waveform's data while keeping its name. It clears the old data
        /// first, then reads and downloads the file under that same name.
        /// </summary>
        private void OverrideSelectedWaveform(IDriverOperations driverOperations, IChannelParameters channelParameters)
        {
            var selectedWaveformName = SelectedWaveformAttribute.CurrentValue;
            driverOperations.TryClearWaveform(channelParameters.Source, selectedWaveformName);
            driverOperations.ReadAndDownloadWaveformFromFile(
                channelParameters.Source,
                selectedWaveformName,
                FilePathAttribute.CurrentValue);
        }

        /// <summary>
        /// After the clear, the driver selection moves to the next entry in the list, or to the
        /// previous one if the deleted entry was last. With one entry or fewer, the selection is
        /// set to an empty name.
        /// </summary>
        private void DeleteSelectedWaveform(IDriverOperations driverOperations, IChannelParameters channelParameters)
        {
            driverOperations.TryClearWaveform(channelParameters.Source, SelectedWaveformAttribute.CurrentValue);
            driverOperations.SetSelectedWaveform(channelParameters.Source, GetNextSelectedWaveformName());
        }

        private void ConfigureSelectedWaveformAttribute(
            IDriverOperations driverOperations,
            IChannelParameters channelParameters,
            IEnumerable<IAttribute> changedAttributes)
        {
            // Writes the selection only when the user changed it; otherwise the driver keeps its
            // own selection.
            if (!changedAttributes.Contains(SelectedWaveformAttribute))
            {
                return;
            }

            driverOperations.SetSelectedWaveform(channelParameters.Source, SelectedWaveformAttribute.CurrentValue);
        }

        /// <summary>
        /// Disabling is done with the Disabled access modifier, so this reverses with
        /// MarkAllWaveformAttributesReadWrite. The marker switch is handled separately because it
        /// is not in _waveformAttributes.
        /// </summary>
        private void MarkAllWaveformAttributesReadOnly()
        {
            foreach (var attribute in _waveformAttributes)
            {
                attribute.AddAccessModifier(AttributeAccessModifier.Disabled);
            }

            _markerZeroSampleZeroAttribute.AddAccessModifier(AttributeAccessModifier.Disabled);
        }

        private void MarkAllWaveformAttributesReadWrite()
        {
            foreach (var attribute in _waveformAttributes)
            {
                attribute.RemoveAccessModifier(AttributeAccessModifier.Disabled);
            }

            _markerZeroSampleZeroAttribute.RemoveAccessModifier(AttributeAccessModifier.Disabled);
        }

        /// <summary>
        /// Reads the path stored for the currently selected name, so it must run after
        /// QuerySelectedWaveformAttribute.
        /// </summary>
        private void QueryFilePathAttribute(IDriverOperations driverOperations, IChannelParameters channelParameters)
        {
            var selectedWaveform = SelectedWaveformAttribute.CurrentValue;
            var filePath = driverOperations.GetFilePathOrEmpty(channelParameters.Source, selectedWaveform);
            UpdateFilePathAttributeValue(filePath);
        }

        private void QuerySelectedWaveformAttribute(
            IDriverOperations driverOperations,
            string source,
            bool logDebugControlConfiguration)
        {
            // The list, the selection and the labels are all read fresh from the driver, and the
            // value is updated in the same call as the choices, so the value is always one of the
            // listed keys.
            var waveforms = driverOperations.GetWaveformNames(source);
            var selectedWaveform = GetSelectedWaveform(driverOperations, source, waveforms);
            var waveformDictionary = CreateWaveformDictionary(
                driverOperations,
                source,
                selectedWaveform,
                waveforms,
                logDebugControlConfiguration);
            SelectedWaveformAttribute.UpdateSupportedEnumValuePairsAndValue(waveformDictionary, selectedWaveform);
        }

        private void QueryWaveformAttributes(
            IDriverOperations driverOperations,
            IChannelParameters channelParameters,
            bool queryDesired,
            bool logDebugControlConfiguration)
        {
            // The four doubles are queried without an explicit context, while blanking below is
            // read with the selected waveform's context.
            _iQRateAttribute.Query(driverOperations, channelParameters, queryDesired);
            _signalBandwidthAttribute.Query(driverOperations, channelParameters, queryDesired);
            PaprAttribute.Query(driverOperations, channelParameters, queryDesired);
            _runtimeScalingAttribute.Query(driverOperations, channelParameters, queryDesired);
            QueryMarkerWaveformAttributes(driverOperations, channelParameters, logDebugControlConfiguration);
            var context = WaveformConfigurationUtility.GetContext(SelectedWaveformAttribute.CurrentValue);
            // The old value is saved before the query so that only a change from Disabled to
            // Enabled is logged, and not every query while blanking is on.
            var blankingWasDisabled = Equals(_blankingAttribute.CurrentValue, WaveformBlanking.Disabled);
            _blankingAttribute.Query(driverOperations, channelParameters, queryDesired, context);
            if (blankingWasDisabled && Equals(_blankingAttribute.CurrentValue, WaveformBlanking.Enabled))
            {
                RfsgCeipLogger.LogRfsgArbWaveformBlanking();
            }

            QueryBurstStartLocations(channelParameters, driverOperations);
            QueryBurstStopLocations(channelParameters, driverOperations);
        }

        private void QueryBurstStartLocations(IChannelParameters channelParameters, IDriverOperations driverOperations)
        {
            var burstStartLocations =
                driverOperations.GetWaveformBurstStartLocations(
                    channelParameters,
                    SelectedWaveformAttribute.CurrentValue);
            _burstStartLocationsAttribute.CurrentValue = GetBurstLocationsString(burstStartLocations);
        }

        private void QueryBurstStopLocations(IChannelParameters channelParameters, IDriverOperations driverOperations)
        {
            var burstStopLocations =
                driverOperations.GetWaveformBurstStopLocations(
                    channelParameters,
                    SelectedWaveformAttribute.CurrentValue);
            _burstStopLocationsAttribute.CurrentValue = GetBurstLocationsString(burstStopLocations);
        }

        /// <summary>
        /// Writes the changed per-waveform attributes in the selected waveform's context, and the
        /// marker 0 event at sample 0 on the selected waveform.
        /// </summary>
        private void ConfigureChangedWaveformAttributes(
            IDriverOperations driverOperations,
            IChannelParameters channelParameters,
            IEnumerable<IAttribute> changedAttributes)
        {
            // The context comes from the attribute's current value. After a delete in the same
            // Configure call, this is still the name that was just cleared.
            var context = WaveformConfigurationUtility.GetContext(SelectedWaveformAttribute.CurrentValue);
            // Only per-waveform attributes that appear in changedAttributes are written, each with
            // the same context.
            foreach (var attribute in _waveformAttributes.Where(changedAttributes.Contains))
            {
                attribute.Configure(driverOperations, channelParameters, context);
            }

            ConfigureMarkerZeroSampleZeroAttribute(driverOperations, channelParameters, changedAttributes);
        }

        private void ResetAllWaveformAttributeValues()
        {
            // Picks the four double attributes, IQ rate, bandwidth, PAPR and runtime scaling, and
            // sets them back to NaN, their no-value default.
            foreach (var doubleAttribute in _waveformAttributes.OfType<IDoubleAttribute>())
            {
                doubleAttribute.CurrentValue = double.NaN;
            }

            _blankingAttribute.CurrentValue = WaveformBlanking.Disabled;
            _markerZeroEventLocationsAttribute.CurrentValue = _noMarkerLocations;
            // With no events, the marker switch goes back to Disabled and becomes available, so
            // the tier-two panel shows the switch again.
            UpdateMarkerZeroSampleZeroAttribute(Array.Empty<double>());

            // An empty string here, not the None text, marks that there is no waveform rather than
            // a waveform with no bursts.
            _burstStartLocationsAttribute.CurrentValue = string.Empty;
            _burstStopLocationsAttribute.CurrentValue = string.Empty;
        }

        private void MarkUnsupportedAttributesNotAvailable()
        {
            // Called once from the public constructor. The copy constructor does not call it and
            // relies on the duplicated PAPR attribute.
            if (!_arbCapabilities.WaveformPaprSupported)
            {
                PaprAttribute.MarkNotAvailable();
            }
        }

        private bool IsNoWaveformSelected()
        {
            return WaveformConfigurationUtility.IsNoWaveformSelected(SelectedWaveformAttribute);
        }

        /// <summary>
        /// Counts up from 1 until the name is free. Example: if the keys already hold
        /// Strings.Waveform followed by 1 and by 2, the result is Strings.Waveform followed by 3.
        /// </summary>
        private string GetNextWaveformName()
        {
            var waveformNames = SelectedWaveformAttribute.SupportedEnumValueInformationPairs.Keys;
            var waveformNameCounter = 1;
            while (waveformNames.Contains(Strings.Waveform + waveformNameCounter.ToString()))
            {
                ++waveformNameCounter;
            }

            return Strings.Waveform + waveformNameCounter.ToString();
        }

        private string GetNextSelectedWaveformName()
        {
            var waveformNames = SelectedWaveformAttribute.SupportedEnumValueInformationPairs.Keys;
            // Returns an empty name when one entry or fewer is listed, so the driver is left with
            // no named selection.
            if (waveformNames.Count <= 1)
            {
                return string.Empty;
            }

            // Example: with keys A, B, C, deleting A or B moves to the next key (B or C), while
            // deleting C, the last key, moves back to B.
            var indexOfSelectedWaveform = waveformNames.IndexOf(SelectedWaveformAttribute.CurrentValue);
            if ((indexOfSelectedWaveform + 1) != waveformNames.Count)
            {
                return waveformNames.ElementAt(indexOfSelectedWaveform + 1);
            }

            return waveformNames.ElementAt(indexOfSelectedWaveform - 1);
        }

        /// <summary>
        /// Access rules: the selector follows only the generation-mode flag. The per-waveform
        /// controls are enabled only when that flag is set and a waveform is selected. For the
        /// unnamed waveform, blanking and the marker switch stay disabled even then. The file path
        /// follows its own rule, applied last.
        /// </summary>
        private void UpdateWaveformAttributeAccess()
        {
            UpdateSelectedWaveformAttributeAccess();
            if (_waveformControlsEnabledForGenerationMode && !IsNoWaveformSelected())
            {
                MarkAllWaveformAttributesReadWrite();
                // Applied after the read-write pass, which would otherwise remove these Disabled
                // modifiers again.
                if (WaveformConfigurationUtility.IsUnnamedWaveformSelected(SelectedWaveformAttribute))
                {
                    _blankingAttribute.AddAccessModifier(AttributeAccessModifier.Disabled);
                    _markerZeroSampleZeroAttribute.AddAccessModifier(AttributeAccessModifier.Disabled);
                }
            }
            else
            {
                MarkAllWaveformAttributesReadOnly();
            }

            UpdateFilePathAttributeAccess();
        }

        private void UpdateSelectedWaveformAttributeAccess()
        {
            if (_waveformControlsEnabledForGenerationMode)
            {
                SelectedWaveformAttribute.RemoveAccessModifier(AttributeAccessModifier.Disabled);
            }
            else
            {
                SelectedWaveformAttribute.AddAccessModifier(AttributeAccessModifier.Disabled);
            }
        }

        private void UpdateFilePathAttributeAccess()
        {
            // The path is editable only in generation mode with a named waveform selected. It is
            // disabled for the unnamed waveform and for no selection.
            if (!_waveformControlsEnabledForGenerationMode ||
                WaveformConfigurationUtility.IsUnnamedWaveformSelected(SelectedWaveformAttribute) ||
                IsNoWaveformSelected())
            {
                FilePathAttribute.AddAccessModifier(AttributeAccessModifier.Disabled);
            }
            else
            {
                FilePathAttribute.RemoveAccessModifier(AttributeAccessModifier.Disabled);
            }
        }

        private void UpdateFilePathAttributeValue(string filePath)
        {
            // Writes and refreshes the file information only when the path really changed, so
            // repeated queries do not update an unchanged attribute.
            if (!FilePathAttribute.CurrentValue.Equals(filePath))
            {
                FilePathAttribute.CurrentValue = filePath;
                FilePathAttribute.UpdateFilePathInformationAttribute(true, true);
            }
        }

        private void ConfigureMarkerZeroSampleZeroAttribute(
            IDriverOperations driverOperations,
            IChannelParameters channelParameters,
            IEnumerable<IAttribute> changedAttributes)
        {
            // Enabled writes a single event at sample 0 for marker 0. Disabled writes an empty
            // array. The last argument, 0, selects marker 0.
            if (changedAttributes.Contains(_markerZeroSampleZeroAttribute))
            {
                var selectedWaveform = SelectedWaveformAttribute.CurrentValue;
                var eventLocations = _markerZeroSampleZeroAttribute.CurrentValue == MarkerZeroSampleZero.Enabled ?
                    new[] { 0.0 } :
                    Array.Empty<double>();
                driverOperations.SetMarkerEventLocations(channelParameters.Source, selectedWaveform, eventLocations, 0);
            }
        }

        private void QueryMarkerWaveformAttributes(
            IDriverOperations driverOperations,
            IChannelParameters channelParameters,
            bool logDebugControlConfiguration)
        {
            var selectedWaveform = SelectedWaveformAttribute.CurrentValue;
            // The list is materialized once because it is used for the text, for the switch state
            // and, when logging, for the flags below.
            var eventLocations =
                driverOperations.GetMarkerEventLocations(channelParameters, selectedWaveform, 0).ToArray();
            // Example: events at 0 and 128 give "0, 128". No events give an empty string.
            _markerZeroEventLocationsAttribute.CurrentValue = string.Join(", ", eventLocations);
            UpdateMarkerZeroSampleZeroAttribute(eventLocations);
            if (logDebugControlConfiguration)
            {
                var haveEventLocations = eventLocations.Any();
                var haveEventLocationsGreaterThanZero = eventLocations.Any(location => location != 0);
                var haveMultipleEventsPerMarker = eventLocations.Length > 1;
                // The flags start from marker 0 and are then ORed with markers 1 to 3, so each
                // flag is true if any of the four markers meets it.
                for (var markerId = 1; markerId < NumberOfMarkers; markerId++)
                {
                    var markerEventLocations =
                        driverOperations.GetMarkerEventLocations(channelParameters, selectedWaveform, markerId);
                    haveEventLocations = haveEventLocations || markerEventLocations.Any();
                    haveEventLocationsGreaterThanZero =
                        haveEventLocationsGreaterThanZero || markerEventLocations.Any(location => location != 0);
                    haveMultipleEventsPerMarker =
                        haveMultipleEventsPerMarker || markerEventLocations.Count() > 1;
                }

                RfsgCeipLogger.LogRfsgDebugControlMarkerConfiguration(
                    haveEventLocations,
                    haveEventLocationsGreaterThanZero,
                    haveMultipleEventsPerMarker);
            }
        }

        /// <summary>
        /// Example: [] gives Disabled and available. [0.0] gives Enabled and available. [0.0, 128]
        /// or [64] make the switch not available, so the tier-two panel shows the read-only
        /// location text instead.
        /// </summary>
        private void UpdateMarkerZeroSampleZeroAttribute(double[] eventLocations)
        {
            if (eventLocations.Length == 0)
            {
                _markerZeroSampleZeroAttribute.CurrentValue = MarkerZeroSampleZero.Disabled;
                _markerZeroSampleZeroAttribute.MarkAvailable();
            }
            else if (eventLocations.Length == 1 && eventLocations.Contains(0.0))
            {
                _markerZeroSampleZeroAttribute.CurrentValue = MarkerZeroSampleZero.Enabled;
                _markerZeroSampleZeroAttribute.MarkAvailable();
            }
            else
            {
                // The current value is left as it was in this case; only availability changes.
                _markerZeroSampleZeroAttribute.MarkNotAvailable();
            }
        }
    }
}
