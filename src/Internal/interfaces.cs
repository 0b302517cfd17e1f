using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.RF.Deembedding;
using NationalInstruments.InstrumentFramework.Converters;
using Timer = System.Timers.Timer;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
  /// <summary>
  /// The interface defines the API Arb settings configuration must implement.
  /// </summary>
  internal interface IArbConfiguration : IRFSigGenConfiguration, IConfigurationExchange
  {
    /// <summary>
    /// Gets the <see cref="IWaveformConfiguration"/> instance associated with this configuration.
    /// </summary>
    IWaveformConfiguration WaveformConfiguration { get; }

    /// <summary>
    /// Adds a collection of ViewModel attributes to the Tier Two Arb settings.
    /// Only update those values/values sets that are determined to be different after the
    /// preset as they were beforehand to prevent unnecessary inward negotiations.
    /// </summary>
    /// <param name="builder">Tier Two ViewModel Information</param>
    /// <param name="channelViewModel">The channel view model of the instrument</param>
    void AddTierTwoArbWaveformViewModelAttributes(ITierTwoViewModelAttributeBuilder builder,
      IChannelViewModel channelViewModel);

    /// <summary>
    /// Adds a collection of ViewModel attributes to the Tier Two IQ Impairments settings.
    /// Only update those values/values sets that are determined to be different after the
    /// preset as they were beforehand to prevent unnecessary inward negotiations.
    /// </summary>
    /// <param name="builder">Tier Two ViewModel Information</param>
    void AddTierTwoIQImpairmentsViewModelAttributes(ITierTwoViewModelAttributeBuilder builder);

    /// <summary>
    /// Adds a collection of ViewModel attributes to the Tier Two Arb Advanced settings.
    /// Only update those values/values sets that are determined to be different after the
    /// preset as they were beforehand to prevent unnecessary inward negotiations.
    /// </summary>
    /// <param name="builder">Tier Two ViewModel Information.</param>
    void AddTierTwoAdvancedViewModelAttributes(ITierTwoViewModelAttributeBuilder builder);

    /// <summary>
    /// This method builds the IO's Delay tier two settings container attributes.
    /// </summary>
    /// <param name="builder">The attribute builder for this container.</param>
    void AddTierTwoDelayViewModelAttributes(ITierTwoViewModelAttributeBuilder builder);

    /// <summary>
    /// Gets the collection of Tier Two Marker viewmodel attributes.
    /// </summary>
    /// <param name="builder">The viewmodel attribute builder.</param>
    void AddTierTwoMarkerViewModelAttributes(ITierTwoViewModelAttributeBuilder builder);

    /// <summary>
    /// This method is called whenever the generation mode is toggled.  It is used to update the access of the
    /// waveform controls for scripting or standard arb mode.
    /// </summary>
    /// <param name="enabled">Whether the control is enabled.</param>
    void UpdateWaveformControlsAccessForGenerationMode(bool enabled);

    /// <summary>
    /// Creates a clone of the original configuration.
    /// </summary>
    /// <returns>A clone of the current object.</returns>
    IArbConfiguration Duplicate();
  }

  /// <summary>
  /// Represents an auto attribute configuration within a
  /// rfsg source.
  /// </summary>
  internal interface IAutoAttributeConfiguration
  {
    /// <summary>
    /// Gets whether the auto attribute configuration is currently
    /// available to be configured.
    /// </summary>
    bool Available { get; }

    /// <summary>
    /// Gets the auto attribute primary attribute associated with the configuration.
    /// </summary>
    IDriverAttribute PrimaryAttribute { get; }

    /// <summary>
    /// Creates a duplicate of the current auto attribute configuration.
    /// </summary>
    /// <returns>The duplicate auto attribute configuration.</returns>
    IAutoAttributeConfiguration Duplicate();

    /// <summary>
    /// Collects the driver attributes associated with the auto attribute configuration.
    /// </summary>
    /// <returns>The driver attributes associated with the auto attribute configuration.</returns>
    IEnumerable<IAttribute> CollectSynchronizedAttributes();

    /// <summary>
    /// Adds a tier one settings view model attribute, corresponding to the
    /// auto attribute configured.
    /// </summary>
    /// <param name="viewModelAttributeBuilder">The view model attribute builder, to which the tier one view model attribute should be added.</param>
    void AddViewModelAttribute(IViewModelAttributeBuilder viewModelAttributeBuilder);

    /// <summary>
    /// Adds a tier one settings view model attribute, corresponding to the
    /// auto attribute configured.
    /// </summary>
    /// <param name="viewModelAttributeBuilder">The view model attribute builder, to which the tier one view model attribute should be added.</param>
    /// <param name="primaryViewModelAttribute">The settings panel view model attribute that WaveformRepeatCount should be associated with.</param>
    void AddViewModelAttribute(IViewModelAttributeBuilder viewModelAttributeBuilder,
      IViewModelAttribute primaryViewModelAttribute);

    /// <summary>
    /// Configures the auto attribute configuration.
    /// </summary>
    /// <param name="driverOperations">The driver operations.</param>
    /// <param name="channelParameters">The channel parameters.</param>
    /// <param name="changedAttributes">The changed attributes.</param>
    void Configure(IDriverOperations driverOperations, IChannelParameters channelParameters,
      IEnumerable<IAttribute> changedAttributes);

    /// <summary>
    /// Configures the auto attribute configuration.
    /// </summary>
    /// <param name="driverOperations">The driver operations.</param>
    /// <param name="channelParameters">The channel parameters.</param>
    /// <param name="changedAttributes">The changed attributes.</param>
    /// <param name="contextSpecifier">The configurable attributes context specifier which logging and RFIO plugin exception tuple creation will tag.</param>
    void Configure(IDriverOperations driverOperations, IChannelParameters channelParameters,
      IEnumerable<IAttribute> changedAttributes, string contextSpecifier);

    /// <summary>
    /// Queries the auto attribute configuration.
    /// </summary>
    /// <param name="driverOperations">The driver operations.</param>
    /// <param name="channelParameters">The channel parameters.</param>
    /// <param name="attributeSetter">The attribute setter.</param>
    /// <param name="queryDesired">If set to true query desired; otherwise, query actual.</param>
    void Query(IDriverOperations driverOperations, IChannelParameters channelParameters,
      BatchedAttributeSetter attributeSetter, bool queryDesired);

    /// <summary>
    /// Queries the auto attribute configuration.
    /// </summary>
    /// <param name="driverOperations">The driver operations.</param>
    /// <param name="channelParameters">The channel parameters.</param>
    /// <param name="attributeSetter">The attribute setter.</param>
    /// <param name="queryDesired">If set to true query desired; otherwise, query actual.</param>
    /// <param name="contextSpecifier">The configurable attributes context specifier which logging and RFIO plugin exception tuple creation will tag.</param>
    void Query(IDriverOperations driverOperations, IChannelParameters channelParameters,
      BatchedAttributeSetter attributeSetter, bool queryDesired, string contextSpecifier);

    /// <summary>
    /// Determines whether this instance is user authored.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if this instance is user authored; otherwise, <c>false</c>.
    /// </returns>
    bool IsUserAuthored();

    /// <summary>
    /// Marks the not available.
    /// </summary>
    void MarkNotAvailable();
  }

  /// <summary>
  /// This interface defines expected behavior of all RF Signal Generator channel view models, implemented by the user
  /// being user interface board and generic
  /// </summary>
  internal interface IChannelViewModel
  {
    /// <summary>
    /// Gets the view model for the deembedding configuration.
    /// </summary>
    /// <value>
    /// The deembedding configuration view model.
    /// </value>
    DeembeddingConfigurationViewModel DeembeddingConfigurationViewModel { get; }

    /// <summary>
    /// Gets the generation status control.
    /// </summary>
    /// <value>
    /// The generation status.
    /// </value>
    FrameworkElement GenerationStatus { get; }

    /// <summary>
    /// Creates the FilePathView for Tier One.
    /// </summary>
    /// <param name="filePathAttribute">The file path attribute.</param>
    /// <returns>FrameworkElement containing the live controls for the filepath attribute</returns>
    FrameworkElement CreateFilePathViewForTierOne(IFilePathAttribute filePathAttribute);

    /// <summary>
    /// Creates the FilePathView for Tier Two.
    /// </summary>
    /// <param name="filePathAttribute">The file path attribute.</param>
    /// <returns>FrameworkElement containing the live controls for the filepath attribute</returns>
    FrameworkElement CreateFilePathViewForTierTwo(IFilePathAttribute filePathAttribute);

    /// <summary>
    /// Creates the RF header portion of the effective IQ Rate settings view.
    /// </summary>
    /// <param name="rfConfiguration">The RF configuration used to force an update of the effective IQ Rate.</param>
    /// <returns>Framework element containing effective IQ Rate header settings.</returns>
    FrameworkElement CreateRFHeaderView(IRFConfiguration rfConfiguration);

    /// <summary>
    /// Creates the Trigger portion of the effective IQ Rate settings view.
    /// </summary>
    /// <param name="builderAttributeUpdater">Attribute Update strategy for creating isolated attribute proxies.</param>
    /// <param name="triggerConfiguration">The trigger configuration used to force an update of the effective IQ Rate.</param>
    /// <returns>Framework element containing effective IQ Rate trigger settings.</returns>
    FrameworkElement CreateTriggerHeaderSection(IAttributeUpdateStrategy builderAttributeUpdater, ITriggerConfiguration triggerConfiguration);

    /// <summary>
    /// Creates the view for the ForceScriptTrigger within the Tier One settings panel when ScriptGen Mode is enabled.
    /// </summary>
    /// <param name="scriptGenModeConfiguration">The ScriptGenMode configuration for the source.</param>
    /// <returns>FrameworkElement containing the live control of the ForceScriptTrigger attribute.</returns>
    FrameworkElement CreateForceScriptTriggerButtonForTierOne(IScriptGenModeConfiguration scriptGenModeConfiguration);

    /// <summary>
    /// Creates the view for the ForceScriptTrigger within the Tier Two settings panel when ScriptGen Mode is
    /// enabled.
    /// </summary>
    /// <param name="scriptGenModeConfiguration">The ScriptGenMode configuration for the source.</param>
    /// <returns>FrameworkElement containing the live control of the ForceScriptTrigger attribute.</returns>
    FrameworkElement CreateForceScriptTriggerButtonForTierTwo(IScriptGenModeConfiguration scriptGenModeConfiguration);

    /// <summary>
    /// Creates the view that contains the selected waveform information for Tier One.
    /// </summary>
    /// <param name="selectedWaveformAttribute">The SelectedWaveform attribute.</param>
    /// <param name="filePathAttribute">The FilePath attribute.</param>
    /// <param name="addWaveformAttribute">The Add Waveform attribute.</param>
    /// <param name="deleteWaveformAttribute">The Delete Waveform attribute.</param>
    /// <returns>The view containing the attributes.</returns>
    FrameworkElement CreateSelectedWaveformViewForTierOne(IEnumAttribute<string> selectedWaveformAttribute, IFilePathAttribute filePathAttribute, IBooleanAttribute addWaveformAttribute,
      IBooleanAttribute deleteWaveformAttribute);

    /// <summary>
    /// Creates the view that contains the selected waveform information for Tier Two.
    /// </summary>
    /// <param name="selectedWaveformAttribute">The SelectedWaveform attribute.</param>
    /// <param name="filePathAttribute">The FilePath attribute.</param>
    /// <param name="addWaveformAttribute">The Add Waveform attribute.</param>
    /// <param name="deleteWaveformAttribute">The Delete Waveform attribute.</param>
    /// <returns>The view containing the attributes.</returns>
    FrameworkElement CreateSelectedWaveformViewForTierTwo(IEnumAttribute<string> selectedWaveformAttribute, IFilePathAttribute filePathAttribute, IBooleanAttribute addWaveformAttribute, IBooleanAttribute deleteWaveformAttribute);
  }

  /// <summary>
  /// Contract for a generation mode such as standard arb or script. The host asks ShouldInitiate
  /// and ShouldStop to decide whether to run Execute, so a mode controls both its settings and when
  /// the hardware starts or stops.
  /// </summary>
  internal interface IGenerationModeConfiguration : IRFSigGenConfiguration
  {
    /// <summary>
    /// This method builds the tier two UI elements associated with a generation mode.
    /// </summary>
    /// <param name="updateStrategy">The update strategy to use when building attributes.</param>
    /// <param name="channelViewModel">The channel view model.</param>
    /// <returns> The tier two view model for the mode.</returns>
    IEnumerable<IInstrumentPanelsTierTwoListItem> BuildTierTwoSettings(IAttributeUpdateStrategy updateStrategy, IChannelViewModel channelViewModel);

    /// <summary>
    /// Duplicates the specified Arb configuration.
    /// </summary>
    /// <param name="arbConfiguration">The global arb configuration.</param>
    /// <returns>An independent copy of the generation configuration.</returns>
    IRFSigGenConfiguration Duplicate(IArbConfiguration arbConfiguration);

    /// <summary>
    /// This method determines whether the current generation mode should initiate generation.
    /// </summary>
    /// <param name="runStopButtonChanged">This is true when the run/stop button has been changed.</param>
    /// <returns>true if generation should initiate.</returns>
    bool ShouldInitiate(bool runStopButtonChanged);

    /// <summary>
    /// This method determines whether the current generation mode should stop generation or not.
    /// </summary>
    /// <param name="generationStatus">The generation status.</param>
    /// <returns>True if the instrument should be stopped, false otherwise.</returns>
    bool ShouldStop(GenerationStatus generationStatus);

    /// <summary>
    /// Executes the generation mode.
    /// </summary>
    /// <param name="driverOperations">The driver operations.</param>
    /// <param name="batchedAttributeSetter">The configurable attributes batched attribute setter to use.</param>
    /// <param name="sourceIdInfo">The source identification information.</param>
    void Execute(IDriverOperations driverOperations, BatchedAttributeSetter batchedAttributeSetter, SourceIdentificationInformation sourceIdInfo);

    /// <summary>
    /// Updates the UI access of controls when the driver controller mode is inactive.
    /// </summary>
    void UpdateInactiveInControllerModeAccess();
  }

  /// <summary>
  /// Contract for configuring local oscillators per channel. It has separate builders for one LO
  /// and for several, so the caller must choose the one that matches the device's LO topology.
  /// </summary>
  internal interface IIndependentLOConfiguration : IRFSigGenConfiguration
  {
    /// <summary>
    /// Gets the active channel string.
    /// </summary>
    /// <value>
    /// The active ChannelString.
    /// </value>
    string ActiveChannelString { get; }

    /// <summary>
    /// Gets the local oscillator source attribute associated with this configuration.
    /// </summary>
    IEnumAttribute<string> LOSourceAttribute { get; }

    /// <summary>
    /// Adds the tier two view model attributes for coerced LOs to the specified builder.
    /// </summary>
    /// <param name="builder">Tier Two ViewModel Information.</param>
    void AddTierTwoViewModelAttributesForSingleLO(ITierTwoViewModelAttributeBuilder builder);

    /// <summary>
    /// Adds the tier two view model attributes for multiple LO Sources to the tier two settings.
    /// </summary>
    /// <param name="builder">Tier Two ViewModel Information.</param>
    void AddTierTwoViewModelAttributesForMultipleLOs(ITierTwoViewModelAttributeBuilder builder);
  }

  /// <summary>
  /// Extends the framework memento type with the same name. Because this one is declared in the
  /// Internal namespace, references inside this namespace resolve to it unless fully qualified.
  /// </summary>
  internal interface IInstrumentMemento : NationalInstruments.InstrumentFramework.IInstrumentMemento, IMemento, IChannelCollection, IDeviceDiscoveryObserver
  {
    /// <summary>
    /// Gets the BITfile attribute.
    /// </summary>
    IEnumAttribute<string> BitfileAttribute { get; }
  }

  /// <summary>
  /// The interface defines the API LO Settings Configuration must implement.
  /// </summary>
  internal interface ILOConfiguration : IRFSigGenConfiguration, IConfigurationExchange
  {
    /// <summary>
    /// Builds the device specification dependent portions of the Tier Two LO source settings group list item.
    /// </summary>
    /// <param name="updateStrategy">Attribute Update Strategy for creating isolated attribute proxies</param>
    /// <param name="channelViewModel">Instrument channel view model.</param>
    /// <returns>Tier two settings for the LO configuration.</returns>
    IInstrumentPanelsTierTwoListItem BuildTierTwoSettings(IAttributeUpdateStrategy updateStrategy, ChannelViewModel channelViewModel);
  }

  /// <summary>
  /// Contract for marker event settings. The export terminal attribute is exposed so
  /// IWaveformConfiguration.AddTierTwoViewModelAttributes can take it as an argument and link
  /// marker locations to the terminal the event is exported on.
  /// </summary>
  internal interface IMarkerConfiguration : IRFSigGenConfiguration
  {
    /// <summary>Gets the export marker event output terminal attribute.</summary>
    IEnumAttribute<string> ExportMarkerEventOutputTerminalAttribute { get; }

    /// <summary>
    /// Adds a collection of ViewModel attributes to the Tier Two Marker settings.
    /// </summary>
    /// <param name="builder">Tier Two ViewModel Information.</param>
    void AddTierTwoViewModelAttributes(ITierTwoViewModelAttributeBuilder builder);

    /// <summary>
    /// Creates a clone of the original configuration.
    /// </summary>
    /// <returns>A clone of the current object.</returns>
    IMarkerConfiguration Duplicate();
  }

  /// <summary>
  /// The interface defines the configuration an RF setting configuration must implement.
  /// </summary>
  internal interface IRFConfiguration : IRFSigGenConfiguration
  {
    /// <summary>
    /// Carrier frequency attribute, exposed so other views can read or react to it without going
    /// through the configuration's builders.
    /// </summary>
    IDoubleAttribute Frequency { get; }

    /// <summary>
    /// Output power level attribute, exposed for the same reason as Frequency.
    /// </summary>
    IDoubleAttribute PowerLevel { get; }

    /// <summary>
    /// Level of the IQ out port, exposed for the same reason as Frequency.
    /// </summary>
    IDoubleAttribute OutPortIQLevel { get; }

    /// <summary>
    /// Whether RF output is enabled; other views read it directly from here.
    /// </summary>
    IBooleanAttribute OutputEnabled { get; }

    /// <summary>
    /// De-embedding settings applied to this RF path; CollectDeembeddingTierTwoInformation builds
    /// its tier two view.
    /// </summary>
    IDeembeddingConfiguration DeembeddingConfiguration { get; }

    /// <summary>
    /// Builds the device specification dependent portions of the Tier Two RF settings group list item.
    /// </summary>
    /// <param name="updateStrategy">Attribute Update Strategy for creating isolated attribute proxies</param>
    /// <param name="channelViewModel">Instrument channel view model.</param>
    /// <returns>Tier two settings for the RF configuration.</returns>
    IInstrumentPanelsTierTwoListItem BuildTierTwoSettings(IAttributeUpdateStrategy updateStrategy, ChannelViewModel channelViewModel);

    /// <summary>
    /// Builds the tier two settings for the deembedding config.
    /// </summary>
    /// <param name="deembeddingConfigurationViewModel">Currently active deembedding viewmodel, could contain multiple deembeddings.</param>
    /// <returns>Tier two settings list of attributes view model for deembedding configurations.</returns>
    IInstrumentPanelsTierTwoListItem CollectDeembeddingTierTwoInformation(DeembeddingConfigurationViewModel deembeddingConfigurationViewModel);
  }

  /// <summary>
  /// This interface defines the API the configurations of all RF Signal Generator must implement.
  /// </summary>
  internal interface IRFSigGenConfiguration
  {
    /// <summary>
    /// Checks whether all callers have specified a complete set of desired settings to configure the instrument.
    /// </summary>
    bool IsInstrumentConfigurationComplete { get; }

    /// <summary>
    /// Duplicates this instance.
    /// </summary>
    /// <returns>A clone of the current object.</returns>
    IRFSigGenConfiguration Duplicate();

    /// <summary>
    /// Collects the attributes that cause layout change.
    /// </summary>
    /// <returns>The attributes that cause the layout change</returns>
    IEnumerable<IAttribute> GetAttributesCausingLayoutChange();

    /// <summary>
    /// Gets all the driver attributes that need their ranges synchronized for multi instrument cases
    /// </summary>
    /// <returns>The attributes that need their ranges synchronized</returns>
    IEnumerable<IAttribute> CollectSynchronizedAttributes();

    /// <summary>
    /// Adds the tier one Settings Panel Viewmodel Attributes.
    /// </summary>
    /// <param name="builder">Builder for the Settings Panel Viewmodel Attributes</param>
    /// <param name="channelViewModel">The channel view model of the instrument</param>
    void AddTierOneSettingsPanelViewModelAttributes(ISettingsPanelViewModelAttributeBuilder builder, IChannelViewModel channelViewModel);

    /// <summary>
    /// Collect the attributes needed for test stand export.
    /// </summary>
    /// <returns>
    /// The attributes configured for test stand export.
    /// </returns>
    IEnumerable<IAttributeDisplayInformation> CollectAttributesForTestStandExport();

    /// <summary>
    /// Configures the instrument using the change attribute information.
    /// </summary>
    /// <param name="driverOperations">The driver operations.</param>
    /// <param name="channelParameters">The channel parameters.</param>
    /// <param name="changedAttributes">Collection of changed attributes.</param>
    void Configure(IDriverOperations driverOperations, IChannelParameters channelParameters, IEnumerable<IAttribute> changedAttributes);

    /// <summary>
    /// Queries the instrument configuration and updates the corresponding attributes in the attribute setter.
    /// </summary>
    /// <param name="driverOperations">The driver operations session to use to query the configuration.</param>
    /// <param name="channelParameters">The channel parameters.</param>
    /// <param name="attributeSetter">The configurable attributes batched attribute setter to use.</param>
    /// <param name="queryDesired">if set to <c>true</c> query desired values; otherwise, query actual values.</param>
    /// <param name="logDebugControlConfiguration">Whether to log debug control configuration.</param>
    void Query(IDriverOperations driverOperations, IChannelParameters channelParameters, BatchedAttributeSetter attributeSetter, bool queryDesired, bool logDebugControlConfiguration);

    /// <summary>
    /// Resets user control-only attributes to their default values.
    /// </summary>
    void ResetUIOnlyAttributes();
  }

  /// <summary>
  /// A generation mode that also has a script trigger. It redeclares IRFSigGenConfiguration, which
  /// IGenerationModeConfiguration already inherits, so no extra members come from that.
  /// </summary>
  internal interface IScriptGenModeConfiguration : IGenerationModeConfiguration, IRFSigGenConfiguration
  {
    /// <summary>
    /// Gets the force trigger attribute.
    /// </summary>
    IBooleanAttribute ForceTrigger { get; }

    /// <summary>
    /// Gets the script trigger type attribute.
    /// </summary>
    IEnumAttribute<ScriptTriggerType> ScriptTriggerType { get; }
  }

  /// <summary>
  /// The interface defines the API Trigger settings configuration must implement.
  /// </summary>
  internal interface ITriggerConfiguration : IRFSigGenConfiguration
  {
    /// <summary>
    /// The trigger configuration owns its own force trigger attribute, separate from the one in
    /// script mode, so each button is bound to the attribute of its own mode.
    /// </summary>
    IBooleanAttribute ForceTrigger { get; }

    /// <summary>
    /// The start trigger type selects which start trigger settings apply, such as the digital edge
    /// and source.
    /// </summary>
    IEnumAttribute<StartTriggerType> StartTriggerType { get; }

    /// <summary>
    /// Executes the trigger behavior.
    /// </summary>
    /// <param name="driverOperations">The driver operations.</param>
    /// <param name="batchedAttributeSetter">The configurable attributes batched attribute setter to use.</param>
    /// <param name="sourceIdInfo">The source identification information.</param>
    void Execute(IDriverOperations driverOperations, BatchedAttributeSetter batchedAttributeSetter, SourceIdentificationInformation sourceIdInfo);

    /// <summary>
    /// Constructs the instrument settings section for mode specific behavior.
    /// </summary>
    /// <param name="updateStrategy">The attribute update strategy.</param>
    /// <param name="channelViewModel">The view model for the target channel.</param>
    /// <returns>A list item holding the trigger behavior settings.</returns>
    IInstrumentPanelsTierTwoListItem BuildTierTwoSettings(IAttributeUpdateStrategy updateStrategy, ChannelViewModel channelViewModel);

    /// <summary>
    /// Updates the trigger sources for renamed device.
    /// </summary>
    /// <param name="oldDeviceName">Old name of the device.</param>
    /// <param name="newDeviceName">New name of the device.</param>
    void UpdateTriggerSourcesForRenamedDevice(string oldDeviceName, string newDeviceName);
  }

  /// <summary>
  /// The interface defines the API Waveform Configuration configurations must implement.
  /// </summary>
  internal interface IWaveformConfiguration : IRFSigGenConfiguration, IConfigurationExchange
  {
    /// <summary>
    /// Gets the selected waveform attribute.
    /// </summary>
    IEnumAttribute<string> SelectedWaveformAttribute { get; }

    /// <summary>
    /// Gets the file path attribute.
    /// </summary>
    IFilePathAttribute FilePathAttribute { get; }

    /// <summary>
    /// Adds a collection of ViewModel attributes to the Tier Two Waveform settings.
    /// Only update those values/values sets that are determined to be different after the
    /// preset as they were beforehand to prevent unnecessary inward negotiations.
    /// </summary>
    /// <param name="builder">Tier Two ViewModel Information.</param>
    /// <param name="updateStrategy">Attribute update strategy for creating isolated attribute proxies</param>
    /// <param name="channelViewModel">The channel view model of the instrument</param>
    /// <param name="exportMarkerEventOutputTerminalAttribute">Export Marker event output terminal attribute.</param>
    void AddTierTwoViewModelAttributes(ITierTwoViewModelAttributeBuilder builder, IAttributeUpdateStrategy updateStrategy, IChannelViewModel channelViewModel, IEnumAttribute<string> exportMarkerEventOutputTerminalAttribute);

    /// <summary>
    /// This method is called whenever the generation mode is toggled.  It is used to update the access of the
    /// waveform controls for scripting or standard arb mode.
    /// </summary>
    /// <param name="enabled">Whether the controls are enabled.</param>
    void UpdateWaveformControlsAccessForGenerationMode(bool enabled);

    /// <summary>
    /// Creates a clone of the original configuration.
    /// </summary>
    /// <returns>A clone of the current object.</returns>
    IWaveformConfiguration Duplicate();
  }

  /// <summary>
  /// The two states of the run/stop control, which ShouldInitiate gets as a flag telling it whether
  /// the control has just changed.
  /// </summary>
  internal enum RunStopContent
  {
    /// <summary>
    /// Shown while generation is stopped; using it requests generation.
    /// </summary>
    Run,
    /// <summary>
    /// Shown while generating; using it requests a stop.
    /// </summary>
    Stop
  }
}
