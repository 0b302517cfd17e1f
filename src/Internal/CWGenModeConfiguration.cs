/*
 * Describes a generation mode that has no settings of its own. It reports its configuration as
 * complete and adds no panel attributes or tier-two items. Its attribute collections are empty,
 * and its query, configure, execute and reset members do nothing. Duplicating it returns a new,
 * equally empty instance, and its run decisions are fixed constants.
 */
using NationalInstruments;
using NationalInstruments.InstrumentFramework;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
#nullable enable
namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    internal sealed class CWGenModeConfiguration : IGenerationModeConfiguration
    {
        public CWGenModeConfiguration()
        {
        }

        /// <summary>
        /// Copies nothing because the class has no fields; Duplicate uses it to return a separate
        /// instance.
        /// </summary>
        private CWGenModeConfiguration(CWGenModeConfiguration clone)
        {
        }

        /// <summary>
        /// Constant true, since no setting in this mode can be left unset.
        /// </summary>
        public bool IsInstrumentConfigurationComplete => true;

        public void AddTierOneSettingsPanelViewModelAttributes(ISettingsPanelViewModelAttributeBuilder builder, IChannelViewModel channelViewModel)
        {
        }

        public IEnumerable<IInstrumentPanelsTierTwoListItem> BuildTierTwoSettings(IAttributeUpdateStrategy updateStrategy, IChannelViewModel channelViewModel) => Enumerable.Empty<IInstrumentPanelsTierTwoListItem>();

        public IEnumerable<IAttributeDisplayInformation> CollectAttributesForTestStandExport() => Enumerable.Empty<IAttributeDisplayInformation>();

        public IEnumerable<IAttribute> CollectSynchronizedAttributes() => Enumerable.Empty<IAttribute>();

        public IEnumerable<IAttribute> GetAttributesCausingLayoutChange() => Enumerable.Empty<IAttribute>();

        /// <summary>
        /// Query and Configure are empty because the mode holds no attributes to read from or write
        /// to the driver.
        /// </summary>
        public void Query(
            IDriverOperations driverOperations,
            IChannelParameters channelParameters,
            BatchedAttributeSetter attributeSetter,
            bool queryDesired,
            bool logDebugControlConfiguration)
        {
        }

        public void Configure(IDriverOperations driverOperations, IChannelParameters channelParameters, IEnumerable<IAttribute> changedAttributes)
        {
        }

        public IRFSigGenConfiguration Duplicate()
        {
            return new CWGenModeConfiguration(this);
        }

        /// <summary>
        /// The arb configuration is ignored because this mode keeps no arb state, so the result
        /// matches Duplicate().
        /// </summary>
        public IRFSigGenConfiguration Duplicate(IArbConfiguration arbConfiguration)
        {
            return Duplicate();
        }

        public void ResetUIOnlyAttributes()
        {
        }

        /// <summary>
        /// Returns true whatever runStopButtonChanged holds.
        /// </summary>
        public bool ShouldInitiate(bool runStopButtonChanged)
        {
            return true;
        }

        /// <summary>
        /// Returns false for every generation status.
        /// </summary>
        public bool ShouldStop(GenerationStatus generationStatus)
        {
            return false;
        }

        /// <summary>
        /// Performs no driver calls and sets no batched attributes.
        /// </summary>
        public void Execute(
            IDriverOperations driverOperations,
            BatchedAttributeSetter batchedAttributeSetter,
            SourceIdentificationInformation sourceIdInfo)
        {
        }

        public void UpdateInactiveInControllerModeAccess()
        {
        }
    }
}
