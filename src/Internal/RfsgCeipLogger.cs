/*
 * Sends usage events through CoreEventSource.Log.LogUsage, each built from a key constant, an
 * attribute dictionary and a paired identifier string. Waveform load and blanking each have their
 * own key and identifier and log a single true flag. The three debug-control methods share one key
 * and one identifier, and their events are told apart by the "Category" entry, which holds the
 * name of a DebugControlCategory member.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    internal static class RfsgCeipLogger
    {
        /// <summary>
        /// The Category entry logs member names through nameof, not numeric values, so renaming a
        /// member changes the logged text.
        /// </summary>
        public enum DebugControlCategory
        {
            ActiveMode,
            WaveformConfiguration,
            MarkerConfiguration,
        }

        /// <summary>
        /// Its member names become the dictionary keys for the two waveform counts; renaming a
        /// member renames the logged key.
        /// </summary>
        public enum WaveformConfigurationKey
        {
            TotalWaveforms,
            FileBasedWaveforms,
        }

        /// <summary>
        /// Member names serve as the dictionary keys for the three marker flags, so renaming one
        /// changes what is logged.
        /// </summary>
        public enum MarkerConfigurationKey
        {
            NonZeroMarkerUsed,
            NonZeroMarkerLocationUsed,
            MultipleMarkerLocationsUsed,
        }

        public const string DebugControlCategoryKey = "Category";
        public const string DebugControlGenerationModeKey = "GenerationMode";

        /// <summary>
        /// Each public key is paired with the private identifier declared under it, and both are
        /// passed together to LogUsage.
        /// </summary>
        public const string RfsgDebugControlKey = "IF_RFSG_DEBUG_CONTROL";
        private const string RfsgDebugControlUid = "XM\\UZQSLLdNM^U^aVV";
        public const string RfsgArbWaveformLoadKey = "IF_RFSG_ARB_WAVEFORM_LOAD";
        private const string RfsgArbWaveformLoadUid = "XM\\UZQPYLfH`TMYaTV^HN";
        public const string RfsgArbWaveformBlankingKey = "IF_RFSG_ARB_WAVEFORM_BLANKING";
        private const string RfsgArbWaveformBlankingUid = "XM\\UZQPYLfH`TMYaTL[HXZPXV";

        public static void LogRfsgArbWaveformLoad()
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>
            {
                { "Loaded", true },
            };

            CoreEventSource.Log.LogUsage(RfsgArbWaveformLoadKey, attributes, RfsgArbWaveformLoadUid);
        }

        public static void LogRfsgArbWaveformBlanking()
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>
            {
                { "Enabled", true },
            };

            CoreEventSource.Log.LogUsage(RfsgArbWaveformBlankingKey, attributes, RfsgArbWaveformBlankingUid);
        }

        /// <summary>
        /// Logs the mode by its enum member name; Enum.GetName returns null for a value that is not
        /// a defined member, and that null is what gets logged.
        /// </summary>
        public static void LogRfsgDebugControlGenerationMode(GenerationMode generationMode)
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>
            {
                { DebugControlCategoryKey, nameof(DebugControlCategory.ActiveMode) },
                { DebugControlGenerationModeKey, Enum.GetName(generationMode) },
            };

            CoreEventSource.Log.LogUsage(RfsgDebugControlKey, attributes, RfsgDebugControlUid);
        }

        /// <summary>
        /// Counts are logged as passed, with no range or consistency check; for example, 5 total
        /// and 2 file-based are logged as 5 and 2.
        /// </summary>
        public static void LogRfsgDebugControlWaveformConfiguration(int totalWaveformCount, int fileBasedWaveformCount)
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>
            {
                { DebugControlCategoryKey, nameof(DebugControlCategory.WaveformConfiguration) },
                { nameof(WaveformConfigurationKey.TotalWaveforms), totalWaveformCount },
                { nameof(WaveformConfigurationKey.FileBasedWaveforms), fileBasedWaveformCount },
            };

            CoreEventSource.Log.LogUsage(RfsgDebugControlKey, attributes, RfsgDebugControlUid);
        }

        public static void LogRfsgDebugControlMarkerConfiguration(bool nonZeroMarkerUsed, bool nonZeroMarkerLocationUsed, bool multipleMarkerLocationsUsed)
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>
            {
                { DebugControlCategoryKey, nameof(DebugControlCategory.MarkerConfiguration) },
                { nameof(MarkerConfigurationKey.NonZeroMarkerUsed), nonZeroMarkerUsed },
                { nameof(MarkerConfigurationKey.NonZeroMarkerLocationUsed), nonZeroMarkerLocationUsed },
                { nameof(MarkerConfigurationKey.MultipleMarkerLocationsUsed), multipleMarkerLocationsUsed },
            };

            CoreEventSource.Log.LogUsage(RfsgDebugControlKey, attributes, RfsgDebugControlUid);
        }
    }
}
