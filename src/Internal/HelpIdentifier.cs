/*
 * Holds fixed dotted string keys for help topics. All keys share the Rfsg root, and a second
 * segment such as RF, LO, Arb, Waveform, Triggers, Channel or Script groups them by settings area.
 * The members are compile-time constants, so code that references them embeds the string itself.
 * The string value, not the member name, is the key that lookups see, so renaming a member leaves
 * lookups unchanged while editing a value changes them.
 */
namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
  /// <summary>
  /// This class defines the identifiers which correspond with specific help documentation. This in conjunction with the RF help manifest XMLs
  /// are used to determine what help will be displayed when a help button is clicked for this IO.
  /// </summary>
  internal static class HelpIdentifier
  {
    /// <summary>
    /// Panel-wide actions and states use only the Rfsg root with no section segment, unlike the
    /// generation mode and status keys that follow, which sit under a Channel segment.
    /// </summary>
    public const string Run = "Rfsg.Run";
    public const string NoWaveformSelected = "Rfsg.NoWaveformSelected";
    public const string Preset = "Rfsg.Preset";
    public const string AutoAttributeReset = "Rfsg.AutoAttributeReset";
    public const string RfSettings = "Rfsg.RfSettings";
    public const string TriggerSettings = "Rfsg.TriggerSettings";
    public const string ArbSettings = "Rfsg.ArbSettings";
    public const string ScriptSettings = "Rfsg.ScriptSettings";
    public const string GenerationMode = "Rfsg.Channel.GenerationMode";
    public const string GenerationStatus = "Rfsg.Channel.GenerationStatus";
    /// <summary>
    /// The three status variants append a suffix to the GenerationStatus segment rather than
    /// nesting under it with a dot, so each is its own sibling key and not a child path.
    /// </summary>
    public const string GenerationStatusGenerating = "Rfsg.Channel.GenerationStatusGenerating";
    public const string GenerationStatusNotGenerating = "Rfsg.Channel.GenerationStatusNotGenerating";
    public const string GenerationStatusUnknown = "Rfsg.Channel.GenerationStatusUnknown";
    public const string IsInstrumentConfigurationComplete = "Rfsg.IsInstrumentConfigurationComplete";

    /// <summary>
    /// Every key in the RF block has Rfsg.RF followed by exactly the member name. For example,
    /// SelectedPath maps to Rfsg.RF.SelectedPath.
    /// </summary>
    public const string Frequency = "Rfsg.RF.Frequency";
    public const string OutputEnabled = "Rfsg.RF.OutputEnabled";
    public const string PowerLevel = "Rfsg.RF.PowerLevel";
    public const string ExternalGain = "Rfsg.RF.ExternalGain";
    public const string IQOutPortLevel = "Rfsg.RF.IQOutPortLevel";
    public const string IQOutPortCommonModeOffset = "Rfsg.RF.IQOutPortCommonModeOffset";
    public const string IQOutPortLoadImpedance = "Rfsg.RF.IQOutPortLoadImpedance";
    public const string AllowOutOfSpecificationUserSettings = "Rfsg.RF.AllowOutOfSpecificationUserSettings";
    public const string PowerLevelType = "Rfsg.RF.PowerLevelType";
    public const string PeakEnvelopePower = "Rfsg.RF.PeakEnvelopePower";
    public const string AmplitudeSettling = "Rfsg.RF.AmplitudeSettling";
    public const string PhaseOffset = "Rfsg.RF.PhaseOffset";
    public const string FrequencySettlingUnits = "Rfsg.RF.FrequencySettlingUnits";
    public const string FrequencySettling = "Rfsg.RF.FrequencySettling";
    public const string CorrectionTemperature = "Rfsg.RF.CorrectionTemperature";
    public const string AutomaticThermalCorrection = "Rfsg.RF.AutomaticThermalCorrection";
    public const string ThermalCorrectionHeadroomRange = "Rfsg.RF.ThermalCorrectionHeadroomRange";
    public const string ThermalCorrectionTemperatureResolution = "Rfsg.RF.ThermalCorrectionTemperatureResolution";
    public const string PulseModulationEnabled = "Rfsg.RF.PulseModulationEnabled";
    public const string PulseModulationMode = "Rfsg.RF.PulseModulationMode";
    public const string PulseModulationActiveLevel = "Rfsg.RF.PulseModulationActiveLevel";
    public const string PulseModulationSource = "Rfsg.RF.PulseModulationSource";
    public const string PulseModulationEventOutputTerminal = "Rfsg.RF.PulseModulationEventOutputTerminal";
    public const string PulseModulationEventActiveLevel = "Rfsg.RF.PulseModulationEventActiveLevel";
    public const string SelectedPath = "Rfsg.RF.SelectedPath";

    /// <summary>
    /// The key's last segment drops the ReferenceClock prefix of the member name. For example,
    /// ReferenceClockRate maps to Rfsg.ReferenceClock.Rate.
    /// </summary>
    public const string ReferenceClockSource = "Rfsg.ReferenceClock.Source";
    public const string ReferenceClockRate = "Rfsg.ReferenceClock.Rate";
    public const string ReferenceClockExportOutputTerminal = "Rfsg.ReferenceClock.ExportOutputTerminal";

    public const string ForceTrigger = "Rfsg.Triggers.ForceTrigger";
    /// <summary>
    /// Start trigger keys nest up to five segments deep. This one ends in DigitalEdge.Edge, so the
    /// key is not simply the member name with dots inserted.
    /// </summary>
    public const string StartTriggerDigitalEdge = "Rfsg.Triggers.Start.DigitalEdge.Edge";
    public const string StartTriggerDigitalEdgeSource = "Rfsg.Triggers.Start.DigitalEdge.Source";
    public const string StartTriggerExportedOutputTerminal = "Rfsg.Triggers.Start.ExportedOutputTerminal";
    public const string StartTriggerType = "Rfsg.Triggers.Start.Type";

    /// <summary>
    /// Most Arb keys use Rfsg.Arb. However, the waveform property keys from IQRate through
    /// BurstStopLocations use Rfsg.Waveform, and the add, delete and load actions nest under
    /// Rfsg.Arb.Waveform.SelectedWaveform.
    /// </summary>
    public const string IsWaveformRepeatCountFinite = "Rfsg.Arb.IsWaveformRepeatCountFinite";
    public const string WaveformRepeatCount = "Rfsg.Arb.WaveformRepeatCount";
    public const string SelectedWaveform = "Rfsg.Arb.Waveform.SelectedWaveform";
    public const string AddWaveform = "Rfsg.Arb.Waveform.SelectedWaveform.AddWaveform";
    /// <summary>
    /// The key suffix reorders the member name's words as AddWaveformWhenUnnamedSelectedWaveform,
    /// so searching for the member name text will not find this key.
    /// </summary>
    public const string AddWaveformWhenSelectedWaveformIsUnnamed = "Rfsg.Arb.Waveform.SelectedWaveform.AddWaveformWhenUnnamedSelectedWaveform";
    public const string DeleteWaveform = "Rfsg.Arb.Waveform.SelectedWaveform.DeleteWaveform";
    /// <summary>
    /// The member name says FilePath, but the key ends in LoadWaveformFile.
    /// </summary>
    public const string WaveformFilePath = "Rfsg.Arb.Waveform.SelectedWaveform.LoadWaveformFile";
    public const string WaveformIQRate = "Rfsg.Waveform.IQRate";
    public const string WaveformPapr = "Rfsg.Waveform.Papr";
    public const string WaveformRuntimeScaling = "Rfsg.Waveform.RuntimeScaling";
    public const string WaveformSignalBandwidth = "Rfsg.Waveform.SignalBandwidth";
    public const string WaveformBlanking = "Rfsg.Waveform.Blanking";
	public const string WaveformBurstStartLocations = "Rfsg.Waveform.BurstStartLocations";
	public const string WaveformBurstStopLocations = "Rfsg.Waveform.BurstStopLocations";
    /// <summary>
    /// Arb appears twice in this key, giving Rfsg.Arb.ArbCarrierFrequency.
    /// </summary>
    public const string ArbCarrierFrequency = "Rfsg.Arb.ArbCarrierFrequency";
    public const string ArbSampleClockRate = "Rfsg.Arb.ArbSampleClockRate";
    public const string DeviceInstantaneousBandwidth = "Rfsg.Arb.DeviceInstantaneousBandwidth";
    public const string DigitalGain = "Rfsg.Arb.DigitalGain";
    public const string HostDmaBufferSize = "Rfsg.Arb.HostDmaBufferSize";
    public const string IQSwap = "Rfsg.Arb.IQSwap";
    public const string OverflowErrorReporting = "Rfsg.Arb.OverflowErrorReporting";
    public const string EventsDelay = "Rfsg.Arb.EventsDelay";
    public const string AbsoluteDelay = "Rfsg.Arb.AbsoluteDelay";
    public const string RelativeDelay = "Rfsg.Arb.RelativeDelay";

    /// <summary>
    /// LO keys drop a leading LO from most member names, so LOFrequencyStepSize becomes
    /// Rfsg.LO.FrequencyStepSize. LOVcoFrequencyStepSize and LOPllFractionalModeEnabled also change
    /// to VCO and PLL casing, while the Upconverter, LoopBandwidth and RFInLOExportEnabled keys
    /// keep their member names whole.
    /// </summary>
    public const string UpconverterFrequencyOffsetMode = "Rfsg.LO.UpconverterFrequencyOffsetMode";
    public const string UpconverterCenterFrequency = "Rfsg.LO.UpconverterCenterFrequency";
    public const string UpconverterFrequencyOffset = "Rfsg.LO.UpconverterFrequencyOffset";
    public const string LOFrequencyStepSize = "Rfsg.LO.FrequencyStepSize";
    public const string LOVcoFrequencyStepSize = "Rfsg.LO.VCOFrequencyStepSize";
    public const string LOPllFractionalModeEnabled = "Rfsg.LO.PLLFractionalModeEnabled";
    public const string LoopBandwidth = "Rfsg.LO.LoopBandwidth";
    public const string LOFrequency = "Rfsg.LO.Frequency";
    public const string LOSource = "Rfsg.LO.Source";
    public const string LOSourceSpecification = "Rfsg.LO.SourceSpecification";
    public const string LOInPower = "Rfsg.LO.InPower";
    public const string LOOutEnabled = "Rfsg.LO.OutEnabled";
    public const string LOOutPower = "Rfsg.LO.OutPower";
    public const string RFInLOExportEnabled = "Rfsg.LO.RFInLOExportEnabled";
    public const string LOOutExportConfigureFromRfsa = "Rfsg.LO.OutExportConfigureFromRfsa";
	/// <summary>
	/// These IQ impairment keys follow the LO entries but use the Rfsg.Arb section, so they group
	/// with the Arb keys, not the LO ones.
	/// </summary>
	public const string IQImpairmentEnabled = "Rfsg.Arb.IQImpairmentEnabled";
	public const string OffsetUnits = "Rfsg.Arb.OffsetUnits";
	public const string IOffset = "Rfsg.Arb.IOffset";
	public const string QOffset = "Rfsg.Arb.QOffset";
	public const string GainImbalance = "Rfsg.Arb.GainImbalance";
    public const string IQSkew = "Rfsg.Arb.IQSkew";
	/// <summary>
	/// The marker output keys also use Rfsg.Arb, but the two marker-zero keys below switch to
	/// Rfsg.Waveform.
	/// </summary>
	public const string MarkerEventOutputBehavior = "Rfsg.Arb.MarkerEventOutputBehavior";
    public const string MarkerEventToggleInitialState = "Rfsg.Arb.MarkerEventToggleInitialState";
    public const string ExportMarkerEventOutputTerminal = "Rfsg.Arb.ExportMarkerEventOutputTerminal";
	public const string MarkerEventPulseWidth = "Rfsg.Arb.MarkerEventPulseWidth";
	public const string MarkerEventPulseWidthUnits = "Rfsg.Arb.MarkerEventPulseWidthUnits";
    public const string MarkerZeroSampleZero = "Rfsg.Waveform.MarkerZeroSampleZero";
    public const string MarkerZeroEventLocations = "Rfsg.Waveform.MarkerZeroEventLocations";

    /// <summary>
    /// Script keys form their own Rfsg.Script section, so ForceScriptTrigger is a separate key from
    /// the Triggers-section ForceTrigger.
    /// </summary>
    public const string ForceScriptTrigger = "Rfsg.Script.ForceScriptTrigger";
    public const string ScriptTriggerType = "Rfsg.Script.ScriptTriggerType";
  }
}
