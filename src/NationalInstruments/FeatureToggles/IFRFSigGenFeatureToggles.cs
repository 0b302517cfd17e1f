/*
 * Declares two RF signal generator feature toggles and registers each under one category, with a
 * description, through the class attributes. Each toggle name is built from the shared prefix and
 * its constant's own name. Each public property reads IsEnabled from a value cache created from
 * that same name, so the attribute, the constant and the cache all use one string.
 */
using System.ComponentModel.Composition;
using NationalInstruments.Core;
using System.Diagnostics.CodeAnalysis;

namespace NationalInstruments.FeatureToggles
{
    /// <summary>A feature toggle table for all the RF Signal Generator items.</summary>
    [ExportFeatureToggles]
    [ExposeFeatureToggle(RFSigGenCategory, RfsgPulseModulationFeatureDescription, PulseModulation)]
    [ExposeFeatureToggle(RFSigGenCategory, RfsgSM2FeaturesDescription, RfsgSM2Features)]
    public class IFRFSigGenFeatureToggles : FeatureTogglesProvider<IFRFSigGenFeatureToggles>
    {
        #region Feature Toggle Names

        /// <summary>
        /// Every toggle name starts with this prefix. For example, the pulse toggle's name is this
        /// prefix followed by PulseModulation.
        /// </summary>
        private const string FeaturePrefix = "InstrumentFramework.RFSigGen.FeatureToggle.";

        /// <summary>Category for the RF Signal Generator in the feature toggle UI</summary>
        private const string RFSigGenCategory = "RF Signal Generator";

        /// <summary>
        /// nameof yields the constant's own identifier, so renaming the constant also renames the
        /// toggle string.
        /// </summary>
        public const string PulseModulation = FeaturePrefix + nameof(PulseModulation);
        private const string RfsgPulseModulationFeatureDescription = "Enable Pulse Modulation";

        public const string RfsgSM2Features = FeaturePrefix + nameof(RfsgSM2Features);
        private const string RfsgSM2FeaturesDescription = "Enable SM2 support for RF Signal Generator in InstrumentStudio";

        #endregion

        #region Public properties

        /// <summary>
        /// Created once, when the class's static fields are initialized, from the toggle name. The
        /// property below reads IsEnabled from this cache on each access.
        /// </summary>
        private static readonly FeatureToggleValueCache _pulseModulation = CreateFeatureToggleValueCache(PulseModulation);

        [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Equivalent to \"FT.PulseModulation.IsEnabled\", so this prefix is okay.")]
        [SuppressMessage("NIRule", "NIUseCodeReadiness:UsePlatformFrameworkCodeReadinessApi", Justification = "Readiness attribute has not been approved for this feature yet.")]
        public static bool IsPulseModulationEnabled => _pulseModulation.IsEnabled;

        /// <summary>
        /// Follows the same pattern as the pulse modulation cache, keyed by the RfsgSM2Features
        /// toggle name.
        /// </summary>
        private static readonly FeatureToggleValueCache _rfsgSM2Features = CreateFeatureToggleValueCache(RfsgSM2Features);

        [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Equivalent to \"FT.RfsgSM2Features.IsEnabled\", so this prefix is okay.")]
        [SuppressMessage("NIRule", "NIUseCodeReadiness:UsePlatformFrameworkCodeReadinessApi", Justification = "Readiness attribute has not been approved for this feature yet.")]
        public static bool AreRfsgSM2FeaturesEnabled => _rfsgSM2Features.IsEnabled;

        #endregion
    }
}
