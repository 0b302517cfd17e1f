// Stand-in for the instrument host framework's units and number formatting (namespace NationalInstruments.InstrumentFramework):
// only the members the RF signal generator plug-in calls.
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.Specifications.Internal;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>Units of a value; several are known under two spellings.</summary>
    public enum Units
    {
        None,
        AmplitudeDb,
        Bytes,
        Celsius,
        Counts,
        Decibel,
        Decibels = Decibel,
        DecibelMilliwatt,
        DecibelMilliwatts = DecibelMilliwatt,
        Degrees,
        Hertz,
        Ohms,
        Percent,
        SampleClockPeriods,
        SamplesPerSecond,
        Second,
        Seconds = Second,
        Volts
    }

    /// <summary>Metric prefixes; the unit prefix is known under several spellings.</summary>
    public enum MetricPrefix
    {
        None,
        NoPrefix = None,
        NoMetricPrefix = None,
        Unity = None,
        Tera,
        Giga,
        Mega,
        Kilo,
        Milli,
        Micro,
        Nano,
        ArbitraryMilli,
        ArbitraryMicro
    }

    /// <summary>Units with the metric prefixes a value may be shown with.</summary>
    public interface IUnits
    {
    }

    public static class UnitsFactory
    {
        public static IUnits CreateMetricUnits(Units units) => new MetricUnits();

        public static IUnits CreateMetricUnits(Units units, IEnumerable<MetricPrefix> prefixes) => new MetricUnits();

        public static IUnits CreateIntegerUnits(Units units) => new MetricUnits();

        private sealed class MetricUnits : IUnits
        {
        }
    }

    /// <summary>Formats a double with its units.</summary>
    public class DoubleValueFormatter : INumericValueFormatter
    {
        public DoubleValueFormatter(IUnits units)
        {
            Units = units;
        }

        public IUnits Units { get; set; }
    }

    /// <summary>Formats an integer with its units.</summary>
    public class IntegerValueFormatter : INumericValueFormatter
    {
        public IntegerValueFormatter(IUnits units)
        {
        }
    }

    public static class NumericValueFormatterFactory
    {
        public static DoubleValueFormatter CreateDoubleValueFormatter(IUnits units) => new DoubleValueFormatter(units);

        /// <summary>Shows the value to the ones place, as for a frequency in hertz.</summary>
        public static DoubleValueFormatter CreateOnesPlaceDoubleValueFormatter(IUnits units) => new DoubleValueFormatter(units);

        public static DoubleValueFormatter CreateOnesPlaceDoubleValueFormatter(IUnits units, MetricValueFormat valueFormat) => CreateOnesPlaceDoubleValueFormatter(units);

        public static DoubleValueFormatter CreateDigitsOfPrecisionDoubleValueFormatter(IUnits units, int digitsOfPrecision)
            => new DoubleValueFormatter(units);

        public static DoubleValueFormatter CreateSignificantDigitsDoubleValueFormatter(IUnits units, int significantDigits)
            => new DoubleValueFormatter(units);

        public static DoubleValueFormatter CreateSignificantDigitsDoubleValueFormatter(IUnits units, int significantDigits, MetricValueFormat valueFormat)
            => new DoubleValueFormatter(units);

        public static DoubleValueFormatter CreateSignificantDigitsDoubleValueFormatter(IUnits units, int significantDigits, bool useMetricPrefixes)
            => new DoubleValueFormatter(units);
    }
}
