// Stand-in for the instrument host framework's constants (namespace NationalInstruments.InstrumentFramework.Constants):
// only what the RF signal generator plug-in names.
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.Constants
{
    public static class UnitPrefixes
    {
        /// <summary>The prefixes a frequency is shown with.</summary>
        public static IEnumerable<MetricPrefix> SupportedPrefixesForHertzAttributes { get; } =
            new[] { MetricPrefix.None, MetricPrefix.Kilo, MetricPrefix.Mega, MetricPrefix.Giga };
    }

    public static class InstrumentPanels
    {
        public const double DocumentBorderThickness = 1.0;
    }
}
