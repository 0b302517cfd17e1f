/*
 * Configuration for script generation mode that adds two attributes of its own, ForceTrigger and
 * ScriptTriggerType, on top of an IArbConfiguration. It hands settings panels, TestStand export,
 * query and configure to that arb configuration. ForceTrigger acts as a one-shot request: Execute
 * forces the software triggers chosen by ScriptTriggerType on the driver, then queues a setter
 * that returns ForceTrigger to false. Query reads through the arb configuration and then forces
 * the waveform display to the script label with no file path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using NationalInstruments.InstrumentFramework.RFSigGen.Resources;
using NationalInstruments.InstrumentFramework.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    /// <summary>
    /// Keeps track of all the script generation properties.
    /// </summary>
    internal sealed class ScriptGenModeConfiguration : IScriptGenModeConfiguration
    {
        /// <summary>
        /// Used both for the tier-one section's tier-two link and for the tier-two list item, so
        /// both refer to the same entry.
        /// </summary>
        private const string TierTwoItemIdentifier = "RFSG_ScriptGenMode";

        /// <summary>
        /// Display strings for the trigger selector; ScriptTriggerViewModel holds the same five
        /// keys, so a new ScriptTriggerType member has to appear in both maps and in the switch in
        /// GetTriggerTypesToForce.
        /// </summary>
        private static readonly IDictionary<ScriptTriggerType, string> _scriptTriggerTypeEnumValuePairs = new Dictionary<ScriptTriggerType, string>
        {
            { RFSigGen.ScriptTriggerType.All, Strings.ForceAllTriggers },
            { RFSigGen.ScriptTriggerType.ScriptTrigger0, Strings.ForceScriptTrigger0 },
            { RFSigGen.ScriptTriggerType.ScriptTrigger1, Strings.ForceScriptTrigger1 },
            { RFSigGen.ScriptTriggerType.ScriptTrigger2, Strings.ForceScriptTrigger2 },
            { RFSigGen.ScriptTriggerType.ScriptTrigger3, Strings.ForceScriptTrigger3 },
        };

        private readonly IArbConfiguration _arbConfiguration;

        public ScriptGenModeConfiguration(IArbConfiguration arbConfiguration)
        {
            _arbConfiguration = arbConfiguration;
            ForceTrigger = CreateForceTriggerAttribute();
            ScriptTriggerType = CreateScriptTriggerTypeAttribute();
        }

        /// <summary>
        /// Builds a copy from another instance by calling Duplicate on its two attributes, binding
        /// the result to the arb configuration passed in instead of the source's.
        /// </summary>
        public ScriptGenModeConfiguration(ScriptGenModeConfiguration clone, IArbConfiguration arbConfiguration)
        {
            _arbConfiguration = arbConfiguration;
            ForceTrigger = clone.ForceTrigger.Duplicate();
            ScriptTriggerType = clone.ScriptTriggerType.Duplicate();
        }

        public bool IsInstrumentConfigurationComplete => true;

        public IBooleanAttribute ForceTrigger { get; }

        public IEnumAttribute<ScriptTriggerType> ScriptTriggerType { get; }

        /// <summary>
        /// Builds the tier-one script section with a custom force-trigger button from the channel
        /// view model; the arb attributes are added before the using block disposes the section.
        /// </summary>
        public void AddTierOneSettingsPanelViewModelAttributes(ISettingsPanelViewModelAttributeBuilder builder, IChannelViewModel channelViewModel)
        {
            ISettingsPanelGroupTierTwoInformation tierTwoInformation = SettingsPanelGroupTierTwoInformationFactory.CreateSettingsPanelTierTwoInformation(Constants.InstrumentSettingsTierTwoWindowIdentifier, TierTwoItemIdentifier, new HelpSource(HelpIdentifier.ScriptSettings));

            using (builder.AddSection(Strings.GenerationModeScript, tierTwoInformation, new CustomVisualFactory(() => channelViewModel.CreateForceScriptTriggerButtonForTierOne(this))))
            {
                _arbConfiguration.AddTierOneSettingsPanelViewModelAttributes(builder, channelViewModel);
            }
        }

        /// <summary>
        /// Returns one tier-two list item whose attributes are produced later by the delegate, not
        /// when this method runs.
        /// </summary>
        public IEnumerable<IInstrumentPanelsTierTwoListItem> BuildTierTwoSettings(IAttributeUpdateStrategy updateStrategy, IChannelViewModel channelViewModel)
        {
            ViewModelAttributeListCreatorDelegate viewModelAttributesCreator = CreateTierTwoViewModelAttributeListCreatorDelegate(updateStrategy, channelViewModel);

            return new List<IInstrumentPanelsTierTwoListItem>
            {
                InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(Strings.GenerationModeScript, TierTwoItemIdentifier, viewModelAttributesCreator),
            };
        }

        public IEnumerable<IAttributeDisplayInformation> CollectAttributesForTestStandExport()
        {
            return _arbConfiguration.CollectAttributesForTestStandExport();
        }

        /// <summary>
        /// Reports only the two attributes owned here; the arb configuration's attributes are not
        /// part of this list.
        /// </summary>
        public IEnumerable<IAttribute> CollectSynchronizedAttributes()
        {
            return new IAttribute[]
            {
                ForceTrigger,
                ScriptTriggerType,
            };
        }

        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange()
        {
            return Enumerable.Empty<IAttribute>();
        }

        /// <summary>
        /// The arb query runs first; the lines after it then set the selected waveform to the
        /// script label and the file path to empty, whatever the query left in them, so they must
        /// stay after it.
        /// </summary>
        public void Query(IDriverOperations driverOperations, IChannelParameters channelParameters, BatchedAttributeSetter attributeSetter, bool queryDesired, bool logDebugControlConfiguration)
        {
            _arbConfiguration.Query(driverOperations, channelParameters, attributeSetter, queryDesired, logDebugControlConfiguration);

            _arbConfiguration.WaveformConfiguration.SelectedWaveformAttribute.CurrentValue = Strings.ScriptWaveformConfiguration;
            _arbConfiguration.WaveformConfiguration.FilePathAttribute.CurrentValue = string.Empty;
            _arbConfiguration.WaveformConfiguration.FilePathAttribute.UpdateFilePathInformationAttribute(true, true);
        }

        public void Configure(IDriverOperations driverOperations, IChannelParameters channelParameters, IEnumerable<IAttribute> changedAttributes)
        {
            _arbConfiguration.Configure(driverOperations, channelParameters, changedAttributes);
        }

        public IRFSigGenConfiguration Duplicate()
        {
            throw new NotImplementedException();
        }

        public IRFSigGenConfiguration Duplicate(IArbConfiguration arbConfiguration)
        {
            return new ScriptGenModeConfiguration(this, arbConfiguration);
        }

        /// <summary>
        /// Only the trigger selector goes back to All; ForceTrigger is left unchanged.
        /// </summary>
        public void ResetUIOnlyAttributes()
        {
            ScriptTriggerType.CurrentValue = RFSigGen.ScriptTriggerType.All;
        }

        /// <summary>
        /// Always initiates, whether or not the run/stop button changed.
        /// </summary>
        public bool ShouldInitiate(bool runStopButtonChanged)
        {
            return true;
        }

        /// <summary>
        /// Never asks to stop, whatever the generation status.
        /// </summary>
        public bool ShouldStop(GenerationStatus generationStatus)
        {
            return false;
        }

        /// <summary>
        /// Does nothing unless ForceTrigger is true. It forces each selected trigger in turn, then
        /// queues ForceTrigger back to false with a memento stored, so each set of the flag fires
        /// once. If a driver call throws partway, the reset is not queued.
        /// </summary>
        public void Execute(IDriverOperations driverOperations, BatchedAttributeSetter batchedAttributeSetter, SourceIdentificationInformation sourceIdInfo)
        {
            if (ForceTrigger.CurrentValue)
            {
                IEnumerable<SoftwareTriggerType> triggersToForce = GetTriggerTypesToForce();

                foreach (SoftwareTriggerType trigger in triggersToForce)
                {
                    driverOperations.ForceTrigger(sourceIdInfo: sourceIdInfo, softwareTriggerType: trigger);
                }

                batchedAttributeSetter.AddSetter(false, ForceTrigger, storeMemento: true);
            }
        }

        public void UpdateInactiveInControllerModeAccess()
        {
            _arbConfiguration.UpdateWaveformControlsAccessForGenerationMode(false);
        }

        /// <summary>
        /// Maps the selector to driver trigger types. All yields every SoftwareTriggerType member
        /// except None, ordered by underlying value as Enum.GetValues returns them. Each single
        /// choice yields one element; for example, ScriptTrigger2 gives just
        /// SoftwareTriggerType.ScriptTrigger2. Any value outside the five cases throws
        /// NotImplementedException.
        /// </summary>
        private IEnumerable<SoftwareTriggerType> GetTriggerTypesToForce()
        {
            List<SoftwareTriggerType> triggers = new List<SoftwareTriggerType>();

            switch (ScriptTriggerType.CurrentValue)
            {
                case RFSigGen.ScriptTriggerType.All:
                    IEnumerable<SoftwareTriggerType> allTriggersExceptNone = Enum.GetValues(typeof(SoftwareTriggerType)).Cast<SoftwareTriggerType>().Where(t => t != SoftwareTriggerType.None);
                    triggers.AddRange(allTriggersExceptNone);
                    break;

                case RFSigGen.ScriptTriggerType.ScriptTrigger0:
                    triggers.Add(SoftwareTriggerType.ScriptTrigger0);
                    break;

                case RFSigGen.ScriptTriggerType.ScriptTrigger1:
                    triggers.Add(SoftwareTriggerType.ScriptTrigger1);
                    break;

                case RFSigGen.ScriptTriggerType.ScriptTrigger2:
                    triggers.Add(SoftwareTriggerType.ScriptTrigger2);
                    break;
                case RFSigGen.ScriptTriggerType.ScriptTrigger3:
                    triggers.Add(SoftwareTriggerType.ScriptTrigger3);
                    break;

                default:
                    throw new NotImplementedException();
            }

            return triggers;
        }

        /// <summary>
        /// Returns a closure that builds a new TierTwoViewModelAttributeBuilder on every call and
        /// adds groups in a fixed sequence: arb waveform, IQ impairments, markers, the script
        /// trigger group with its button, advanced, then delay.
        /// </summary>
        private ViewModelAttributeListCreatorDelegate CreateTierTwoViewModelAttributeListCreatorDelegate(IAttributeUpdateStrategy updateStrategy, IChannelViewModel channelViewModel)
        {
            return () =>
            {
                TierTwoViewModelAttributeBuilder tierTwoVmAttributeBuilder = new TierTwoViewModelAttributeBuilder(updateStrategy);

                _arbConfiguration.AddTierTwoArbWaveformViewModelAttributes(tierTwoVmAttributeBuilder, channelViewModel);

                _arbConfiguration.AddTierTwoIQImpairmentsViewModelAttributes(tierTwoVmAttributeBuilder);

                _arbConfiguration.AddTierTwoMarkerViewModelAttributes(tierTwoVmAttributeBuilder);

                using (tierTwoVmAttributeBuilder.AddGroup(Strings.ScriptTrigger))
                {
                    // The row height is read from the shared InstrumentPanelsResources dictionary
                    // and unboxed to GridLength, so that entry must hold a GridLength.
                    tierTwoVmAttributeBuilder.AddCustomItem(new CustomVisualFactory(() => channelViewModel.CreateForceScriptTriggerButtonForTierTwo(this)), (GridLength)InstrumentPanelsResources.Instance["TierTwoRowHeight"]);
                }

                _arbConfiguration.AddTierTwoAdvancedViewModelAttributes(tierTwoVmAttributeBuilder);

                _arbConfiguration.AddTierTwoDelayViewModelAttributes(tierTwoVmAttributeBuilder);

                return tierTwoVmAttributeBuilder.ViewModelAttributes;
            };
        }

        /// <summary>
        /// Starts false; it is read-only in monitor mode and applied immediately when changed.
        /// </summary>
        private IBooleanAttribute CreateForceTriggerAttribute()
        {
            return AttributeFactory.CreateBooleanAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.Immediate,
                new HelpSource(HelpIdentifier.ForceScriptTrigger),
                value: false);
        }

        /// <summary>
        /// Starts at All, the same value ResetUIOnlyAttributes restores.
        /// </summary>
        private IEnumAttribute<ScriptTriggerType> CreateScriptTriggerTypeAttribute()
        {
            return AttributeFactory.CreateEnumAttribute(
                AttributeAccessBehavior.MonitorModeReadOnly,
                UpdateBehavior.Immediate,
                new HelpSource(HelpIdentifier.ScriptTriggerType),
                _scriptTriggerTypeEnumValuePairs,
                value: RFSigGen.ScriptTriggerType.All);
        }
    }
}
