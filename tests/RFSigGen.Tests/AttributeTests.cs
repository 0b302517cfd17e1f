/*
 * Tests attributes built by AttributeFactory against an in-memory simulated driver. Each test
 * creates attributes, sets CurrentValue, and writes it with Configure. It then either checks what
 * the driver stored through GetWrittenValue, or overwrites CurrentValue and calls Query to prove
 * the value comes back from the driver. xUnit builds a new instance of this class for every Fact,
 * so the driver, channel and id fields start empty in each test. Inside a test the order matters:
 * a value must be configured before a query can return it.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.RFSigGen;
using SimulatedRfsg;
using Xunit;
using IDoubleAttribute = NationalInstruments.InstrumentFramework.RFSigGen.IDoubleAttribute;
using IDriverAttribute = NationalInstruments.InstrumentFramework.RFSigGen.IDriverAttribute;

namespace RFSigGen.Tests
{
    /// <summary>Job 1: the attributes the factory makes, written to and read from the simulated driver.</summary>
    public class AttributeTests
    {
        /// <summary>
        /// Same string as the device name and the channel below; GetWrittenValue is keyed by it, so
        /// every assertion asks with this constant.
        /// </summary>
        private const string Source = "PXI1Slot2";
        private readonly SimulatedRfsgDriver _driver = new(new SimulatedRfsgDevice("PXI1Slot2", "Simulated RFSG"));
        private readonly ChannelParameters _channel = new(Source);
        /// <summary>
        /// Every attribute takes its driver id from here, so writes land under the same ids the
        /// assertions read.
        /// </summary>
        private readonly SimulatedRfsgAttributes _ids = new();

        private static readonly HelpSource Help = new();

        [Fact]
        public void ConfigureWritesEachKindAndQueryReadsItBack()
        {
            // The three numbers are minimum, maximum and default: the reset test shows the power
            // level returning to its third number, -10.
            var frequency = AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Immediate, Help,
                0, 6e9, 1e9, _ids.FrequencyAttributeInfo.AttributeId, "Frequency",
                NumericValueFormatterFactory.CreateDoubleValueFormatter(UnitsFactory.CreateMetricUnits(Units.Hertz)));
            var enabled = AttributeFactory.CreateBooleanAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Immediate, Help,
                false, _ids.OutputEnabledAttributeInfo.AttributeId, "Output");
            // Range 1 to int.MaxValue with default 1, bound to the waveform repeat count id.
            var count = AttributeFactory.CreateIntegerAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Immediate, Help,
                UnitsFactory.CreateIntegerUnits(Units.None), 1, int.MaxValue, 1, _ids.WaveformRepeatCountAttributeInfo.AttributeId, "Count");
            // Range 0 to long.MaxValue with default 0, so the 64-bit value set below is in range.
            var bufferSize = AttributeFactory.CreateLongAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Immediate, Help,
                UnitsFactory.CreateIntegerUnits(Units.Bytes), 0, long.MaxValue, 0, _ids.HostDmaBufferSizeAttributeInfo.AttributeId, "Buffer");
            // The string attribute only needs a distinct id as a storage key; the assertions read
            // "abc" back from it.
            var text = AttributeFactory.CreateStringAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Immediate, Help,
                string.Empty, _ids.LOFrequencyAttributeInfo.AttributeId, "Text");

            frequency.CurrentValue = 2.4e9;
            enabled.CurrentValue = true;
            count.CurrentValue = 7;
            // 1L << 40 is 1,099,511,627,776, above int.MaxValue, so it only survives a path that
            // keeps all 64 bits.
            bufferSize.CurrentValue = 1L << 40;
            text.CurrentValue = "abc";
            // Typing the array as IDriverAttribute drives all five kinds through the shared
            // interface.
            foreach (var attribute in new IDriverAttribute[] { frequency, enabled, count, bufferSize, text })
            {
                attribute.Configure(_driver, _channel);
            }

            Assert.Equal(2.4e9, _driver.GetWrittenValue(Source, _ids.FrequencyAttributeInfo.AttributeId));
            Assert.Equal(true, _driver.GetWrittenValue(Source, _ids.OutputEnabledAttributeInfo.AttributeId));
            // Assert.Equal compares boxed objects here, so the driver must hold an int 7; a stored
            // long 7 would not be equal.
            Assert.Equal(7, _driver.GetWrittenValue(Source, _ids.WaveformRepeatCountAttributeInfo.AttributeId));
            Assert.Equal(1L << 40, _driver.GetWrittenValue(Source, _ids.HostDmaBufferSizeAttributeInfo.AttributeId));
            Assert.Equal("abc", _driver.GetWrittenValue(Source, _ids.LOFrequencyAttributeInfo.AttributeId));

            // Every attribute is given a different value first, so the asserts after Query pass
            // only if Query replaced it with the driver's value.
            frequency.CurrentValue = 0;
            enabled.CurrentValue = false;
            count.CurrentValue = 1;
            bufferSize.CurrentValue = 0;
            text.CurrentValue = string.Empty;
            foreach (var attribute in new IDriverAttribute[] { frequency, enabled, count, bufferSize, text })
            {
                attribute.Query(_driver, _channel, true);
            }

            Assert.Equal(2.4e9, frequency.CurrentValue);
            Assert.True(enabled.CurrentValue);
            Assert.Equal(7, count.CurrentValue);
            Assert.Equal(1L << 40, bufferSize.CurrentValue);
            Assert.Equal("abc", text.CurrentValue);
        }

        [Fact]
        public void ContextsKeepTheirOwnValues()
        {
            // The same attribute object writes under the "lo0" context and then under no context.
            // Each query must return the value for its own context (-5 and -20), not the last
            // value configured.
            var power = CreatePowerLevel();
            power.CurrentValue = -5;
            power.Configure(_driver, _channel, "lo0");
            power.CurrentValue = -20;
            power.Configure(_driver, _channel);

            power.Query(_driver, _channel, true, "lo0");
            Assert.Equal(-5, power.CurrentValue);
            power.Query(_driver, _channel, true);
            Assert.Equal(-20, power.CurrentValue);
        }

        [Fact]
        public void WaveformDoubleUsesTheWaveformIdInAWaveformContext()
        {
            // IQ rate has two driver ids, one for the global context and one for a waveform
            // context.
            var info = _ids.IQRateAttributeInfo;
            var iqRate = AttributeFactory.CreateWaveformDoubleAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Immediate, Help,
                0, 1e9, 1e6, info.GlobalContextAttributeId, info.WaveformContextAttributeId, "IQ rate",
                NumericValueFormatterFactory.CreateDoubleValueFormatter(UnitsFactory.CreateMetricUnits(Units.SamplesPerSecond)));
            // GetContext turns the waveform name into the context string checked below,
            // "waveform::Waveform1".
            var context = WaveformConfigurationUtility.GetContext("Waveform1");

            iqRate.CurrentValue = 2e6;
            iqRate.Configure(_driver, _channel, context);
            iqRate.CurrentValue = 3e6;
            // With no context the value goes to the global id, so the two writes do not overwrite
            // each other.
            iqRate.Configure(_driver, _channel);

            Assert.Equal("waveform::Waveform1", context);
            Assert.Equal(2e6, _driver.GetWrittenValue(Source, info.WaveformContextAttributeId, context));
            Assert.Equal(3e6, _driver.GetWrittenValue(Source, info.GlobalContextAttributeId));
        }

        [Fact]
        public void UnavailableAttributeNeitherWritesNorReads()
        {
            var power = CreatePowerLevel();
            // The -30 is written straight into the driver with an empty context, the same place a
            // context-free Configure writes.
            _driver.SetDoubleAttribute(_channel, _ids.PowerLevelAttributeInfo.AttributeId, string.Empty, -30);
            // After this call, Configure leaves -30 in the driver and Query leaves -1 on the
            // attribute.
            power.MarkNotAvailable();

            power.CurrentValue = -1;
            power.Configure(_driver, _channel);
            power.Query(_driver, _channel, true);

            Assert.Equal(-30.0, _driver.GetWrittenValue(Source, _ids.PowerLevelAttributeInfo.AttributeId));
            Assert.Equal(-1, power.CurrentValue);
        }

        [Fact]
        public void DuplicateAndResetKeepTheConstructionDefault()
        {
            var power = CreatePowerLevel();
            var mode = CreateStartTriggerType();
            power.CurrentValue = -3;
            mode.CurrentValue = StartTriggerType.DigitalEdge;

            // Duplicate copies the current value, -3 and DigitalEdge, not the default.
            var powerCopy = power.Duplicate();
            var modeCopy = mode.Duplicate();
            Assert.Equal(-3, powerCopy.CurrentValue);
            Assert.Equal(StartTriggerType.DigitalEdge, modeCopy.CurrentValue);

            // The reset goes to the construction defaults, -10 and None, not to the values the
            // copies held when made.
            powerCopy.ResetValueToDefault();
            modeCopy.ResetValueToDefault();
            power.ResetValueToDefault();
            Assert.Equal(-10, powerCopy.CurrentValue);
            Assert.Equal(StartTriggerType.None, modeCopy.CurrentValue);
            Assert.Equal(-10, power.CurrentValue);
            // mode itself was never reset, so resetting its copy did not reach the original.
            Assert.Equal(StartTriggerType.DigitalEdge, mode.CurrentValue);
        }

        [Fact]
        public void IntegerEnumGoesToTheDriverThroughItsConverter()
        {
            var mode = CreateStartTriggerType();
            var id = _ids.StartTriggerTypeAttributeInfo.AttributeId;
            mode.CurrentValue = StartTriggerType.DigitalEdge;
            mode.Configure(_driver, _channel);
            // The enum reaches the driver as its int value.
            Assert.Equal((int)StartTriggerType.DigitalEdge, _driver.GetWrittenValue(Source, id));

            // Writing to the driver directly simulates a value changed outside the attribute.
            _driver.SetIntegerAttribute(_channel, id, string.Empty, (int)StartTriggerType.Software);
            mode.Query(_driver, _channel, true);
            Assert.Equal(StartTriggerType.Software, mode.CurrentValue);

            // A driver value the converter does not know leaves the value as it was.
            _driver.SetIntegerAttribute(_channel, id, string.Empty, 99);
            mode.Query(_driver, _channel, true);
            Assert.Equal(StartTriggerType.Software, mode.CurrentValue);
        }

        [Fact]
        public void StringEnumGoesToTheDriverThroughItsConverterAndLearnsUnknownDriverValues()
        {
            // The first pair maps a display value to the driver: "PFI 1" starts with "PFI " and
            // becomes "PFI1". The second pair maps back by inserting the space. "PXI_Trig0"
            // matches neither predicate and passes through unchanged both ways.
            var converter = new DriverValueConverter<string, string>(
                value => value.StartsWith("PFI "), value => value.Replace(" ", string.Empty),
                value => value.StartsWith("PFI"), value => value.Replace("PFI", "PFI "));
            var info = new EnumAttributeInfo<string, string>(_ids.StartTriggerDigitalEdgeSourceAttributeInfo.AttributeId, converter);
            // Only "PFI 0" and "PFI 1" are known at first, with "PFI 0" as default.
            var source = AttributeFactory.CreateStringEnumAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Immediate, Help,
                new Dictionary<string, string> { { "PFI 0", "PFI 0" }, { "PFI 1", "PFI 1" } }, info, "PFI 0", "Source");

            source.CurrentValue = "PFI 1";
            source.Configure(_driver, _channel);
            Assert.Equal("PFI1", _driver.GetWrittenValue(Source, info.AttributeId));

            _driver.SetStringAttribute(_channel, info.AttributeId, string.Empty, "PXI_Trig0");
            source.Query(_driver, _channel, true);
            Assert.Equal("PXI_Trig0", source.CurrentValue);
            // A driver value not in the map is added to the supported pairs and marked enabled, so
            // it can be chosen and written again below.
            Assert.True(source.SupportedEnumValueInformationPairs["PXI_Trig0"].Enabled);

            source.Configure(_driver, _channel);
            Assert.Equal("PXI_Trig0", _driver.GetWrittenValue(Source, info.AttributeId));
        }

        [Fact]
        public void PlainAttributesKeepTheirValueWithoutADriver()
        {
            // Built without a driver id, this attribute has nothing to write or read. Configure
            // and Query leave its value as set, and Duplicate copies it.
            var status = AttributeFactory.CreateEnumAttribute(AttributeAccessBehavior.AlwaysReadOnly, UpdateBehavior.Manual, Help,
                new Dictionary<GenerationStatus, string> { { GenerationStatus.Unknown, "Unknown" }, { GenerationStatus.Generating, "Generating" } },
                GenerationStatus.Unknown);
            var force = AttributeFactory.CreateBooleanAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Immediate, Help, false);

            status.CurrentValue = GenerationStatus.Generating;
            force.CurrentValue = true;
            status.Configure(_driver, _channel);
            status.Query(_driver, _channel, true);
            force.Query(_driver, _channel, true);

            Assert.Equal(GenerationStatus.Generating, status.CurrentValue);
            Assert.True(force.CurrentValue);
            Assert.Equal(GenerationStatus.Generating, status.Duplicate().CurrentValue);
        }

        [Fact]
        public void AutoAttributeResetsThePrimaryAndReadsItsUserAuthoredState()
        {
            // Configuring the power level first leaves -10 in the driver under its id, the state
            // the auto attribute inspects.
            var id = _ids.PowerLevelAttributeInfo.AttributeId;
            var power = CreatePowerLevel();
            power.Configure(_driver, _channel);
            var auto = new NationalInstruments.InstrumentFramework.RFSigGen.BooleanAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Immediate, Help, false,
                new NationalInstruments.InstrumentFramework.RFSigGen.Internal.AutoBooleanAttributeDriverOperations(id), "Auto", "On", "Off");

            // The primary holds a written value, so the auto attribute reads false.
            auto.Query(_driver, _channel);
            Assert.False(auto.CurrentValue);

            auto.CurrentValue = true;
            auto.Configure(_driver, _channel);
            // Setting auto to true clears the primary's written value instead of writing one.
            Assert.Null(_driver.GetWrittenValue(Source, id));
            auto.CurrentValue = false;
            // With no written value left on the primary, the query turns auto back to true.
            auto.Query(_driver, _channel);
            Assert.True(auto.CurrentValue);
        }

        /// <summary>
        /// Power level from -100 to 20 dBm with default -10, used by several tests for its known
        /// default.
        /// </summary>
        private IDoubleAttribute CreatePowerLevel()
            => AttributeFactory.CreateDoubleAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Immediate, Help,
                -100, 20, -10, _ids.PowerLevelAttributeInfo.AttributeId, "Power",
                NumericValueFormatterFactory.CreateDoubleValueFormatter(UnitsFactory.CreateMetricUnits(Units.DecibelMilliwatt)));

        /// <summary>
        /// Three-member start trigger map with default None, bound through the id info from _ids.
        /// </summary>
        private NationalInstruments.InstrumentFramework.RFSigGen.IEnumAttribute<StartTriggerType> CreateStartTriggerType()
            => AttributeFactory.CreateIntegerEnumAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Immediate, Help,
                new Dictionary<StartTriggerType, string>
                {
                    { StartTriggerType.None, "None" },
                    { StartTriggerType.DigitalEdge, "Digital edge" },
                    { StartTriggerType.Software, "Software" }
                },
                _ids.StartTriggerTypeAttributeInfo, StartTriggerType.None, "Start trigger");
    }
}
