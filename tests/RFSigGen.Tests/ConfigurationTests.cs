/*
 * Builds the channel's trigger, marker, waveform, generation mode and LO configurations from a
 * simulated device, and runs them against a simulated driver made from that same device. A change
 * to the device, such as added terminals, LO channels or a new name, is therefore seen by both the
 * configuration and the driver. Configure writes only the attributes in the list it is given.
 * Query pulls driver values back, and Execute carries out request-style attributes, such as a
 * forced trigger, and then clears them.
 */
using System.IO;
using System.Linq;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.RFSigGen;
using NationalInstruments.InstrumentFramework.RFSigGen.Internal;
using SimulatedRfsg;
using Xunit;
using IBooleanAttribute = NationalInstruments.InstrumentFramework.RFSigGen.IBooleanAttribute;
using IDoubleAttribute = NationalInstruments.InstrumentFramework.RFSigGen.IDoubleAttribute;

namespace RFSigGen.Tests
{
    /// <summary>Jobs 3 to 7: the channel's configurations, built from the simulated device, against the simulated driver.</summary>
    public class ConfigurationTests
    {
        /// <summary>
        /// The channel part "/0" is part of the key that GetWrittenValue and the driver calls use.
        /// </summary>
        private const string Source = "PXI1Slot2/0";
        private readonly SimulatedRfsgDevice _device = new("PXI1Slot2", "Simulated RFSG");
        private readonly SimulatedRfsgDriver _driver;
        private readonly ChannelParameters _channel = new(Source);

        /// <summary>
        /// A field initializer cannot reference the instance field _device, so the driver is built
        /// here.
        /// </summary>
        public ConfigurationTests()
        {
            _driver = new SimulatedRfsgDriver(_device);
        }

        /// <summary>
        /// Read through the device each time, so ids always match what the simulated device
        /// reports.
        /// </summary>
        private IAllAttributesInfo Ids => _device.AllAttributesInfo;

        [Fact]
        public void TriggerConfigurationWritesReadsForcesAndFollowsARename()
        {
            // Terminals must exist before the configuration is built; the default source then
            // becomes "/PXI1Slot2/PXI_Trig0", as asserted next.
            _device.Terminals.AddRange(new[] { "PFI0", "PXI_Trig0" });
            var trigger = new TriggerConfiguration(Ids.TriggerAttributesInfo, _device, _device, _device.Name);
            var info = Ids.TriggerAttributesInfo;
            Assert.Equal("/PXI1Slot2/PXI_Trig0", trigger.StartTriggerDigitalEdgeSource.CurrentValue);

            trigger.StartTriggerType.CurrentValue = StartTriggerType.DigitalEdge;
            trigger.StartTriggerDigitalEdgeSource.CurrentValue = "/PXI1Slot2/PFI0";
            trigger.StartTriggerDigitalEdgeEdge.CurrentValue = TriggerEdge.Falling;
            // CollectSynchronizedAttributes supplies every trigger attribute, so type, source and
            // edge are all written.
            trigger.Configure(_driver, _channel, trigger.CollectSynchronizedAttributes());
            Assert.Equal((int)StartTriggerType.DigitalEdge, _driver.GetWrittenValue(Source, info.StartTriggerTypeAttributeInfo.AttributeId));
            Assert.Equal("/PXI1Slot2/PFI0", _driver.GetWrittenValue(Source, info.StartTriggerDigitalEdgeSourceAttributeInfo.AttributeId));
            Assert.Equal((int)TriggerEdge.Falling, _driver.GetWrittenValue(Source, info.StartTriggerDigitalEdgeEdgeAttributeInfo.AttributeId));

            _driver.SetIntegerAttribute(_channel, info.StartTriggerDigitalEdgeEdgeAttributeInfo.AttributeId, string.Empty, (int)TriggerEdge.Rising);
            trigger.Query(_driver, _channel, new BatchedAttributeSetter(null), true, false);
            Assert.Equal(TriggerEdge.Rising, trigger.StartTriggerDigitalEdgeEdge.CurrentValue);

            // Force trigger is a request, not a setting: it is executed once and then cleared.
            trigger.ForceTrigger.CurrentValue = true;
            using (var setter = new BatchedAttributeSetter(null))
            {
                // The forced trigger is asserted only after the using block disposes the setter.
                trigger.Execute(_driver, setter, new SourceIdentificationInformation(Source));
            }

            // ForcedTriggers records each forced trigger as a (source, type) pair.
            Assert.Equal(new[] { (Source, SoftwareTriggerType.Start) }, _driver.ForcedTriggers);
            Assert.False(trigger.ForceTrigger.CurrentValue);

            // The host's rename reaches the device, the driver and the configuration; the next
            // update writes the renamed source, and a query keeps it among the renamed terminals.
            _device.Name = "PXI1Slot3";
            // The device, the driver and the configuration each have to learn the new name; these
            // three calls do that in turn.
            _driver.OnDeviceRenameOrRelink("PXI1Slot2", "PXI1Slot3");
            trigger.UpdateTriggerSourcesForRenamedDevice("PXI1Slot2", "PXI1Slot3");
            var renamed = new ChannelParameters("PXI1Slot3/0");
            // Only the source is configured, so this checks that the renamed source is what gets
            // written.
            trigger.Configure(_driver, renamed, new IAttribute[] { trigger.StartTriggerDigitalEdgeSource });
            trigger.Query(_driver, renamed, new BatchedAttributeSetter(null), false, false);
            Assert.Equal("/PXI1Slot3/PFI0", trigger.StartTriggerDigitalEdgeSource.CurrentValue);
            // Both known terminals are renamed, in their original order.
            Assert.Equal(new[] { "/PXI1Slot3/PFI0", "/PXI1Slot3/PXI_Trig0" }, trigger.StartTriggerDigitalEdgeSource.SupportedEnumValueInformationPairs.Keys);
        }

        [Fact]
        public void UnchangedTriggerAttributesAreNotWritten()
        {
            // The second device argument is null, and only StartTriggerType is passed to
            // Configure. The digital edge source is never written, so its stored value stays null.
            var trigger = new TriggerConfiguration(Ids.TriggerAttributesInfo, _device, null, _device.Name);

            trigger.StartTriggerType.CurrentValue = StartTriggerType.Software;
            trigger.Configure(_driver, _channel, new IAttribute[] { trigger.StartTriggerType });

            Assert.NotNull(_driver.GetWrittenValue(Source, Ids.TriggerAttributesInfo.StartTriggerTypeAttributeInfo.AttributeId));
            Assert.Null(_driver.GetWrittenValue(Source, Ids.TriggerAttributesInfo.StartTriggerDigitalEdgeSourceAttributeInfo.AttributeId));
        }

        [Fact]
        public void MarkerSettingsAreWrittenAndReadInTheMarkerContext()
        {
            var marker = new MarkerConfiguration(Ids.MarkerAttributesInfo);
            var behaviorId = Ids.MarkerAttributesInfo.MarkerEventOutputBehaviorAttributeInfo.AttributeId;
            // Single fails if the marker exposes more or fewer than one attribute of this enum
            // type.
            var behavior = marker.CollectSynchronizedAttributes().OfType<NationalInstruments.InstrumentFramework.RFSigGen.IEnumAttribute<MarkerEventOutputBehavior>>().Single();

            behavior.CurrentValue = MarkerEventOutputBehavior.Toggle;
            marker.Configure(_driver, _channel, new IAttribute[] { behavior });
            // The value is written under the "marker0" context, and the no-context address stays
            // empty.
            Assert.Equal((int)MarkerEventOutputBehavior.Toggle, _driver.GetWrittenValue(Source, behaviorId, "marker0"));
            Assert.Null(_driver.GetWrittenValue(Source, behaviorId));

            _driver.SetIntegerAttribute(_channel, behaviorId, "marker0", (int)MarkerEventOutputBehavior.Pulse);
            marker.Query(_driver, _channel, new BatchedAttributeSetter(null), true, false);
            Assert.Equal(MarkerEventOutputBehavior.Pulse, behavior.CurrentValue);
        }

        [Fact]
        public void WaveformsAreAddedSelectedWrittenPerWaveformAndDeleted()
        {
            var waveform = new WaveformConfiguration(Ids.WaveformAttributesInfo, _device);
            var attributes = waveform.CollectSynchronizedAttributes().ToList();
            // Picks the second boolean in the collected order as the delete request. Reordering
            // CollectSynchronizedAttributes would make this point at another attribute.
            var delete = attributes.OfType<IBooleanAttribute>().ElementAt(1);
            var paprIds = Ids.WaveformAttributesInfo.PaprAttributeInfo;
            // A real temporary file is needed so adding a waveform finds it. The finally block
            // deletes it, and the last assertion shows adding then fails.
            var file = Path.GetTempFileName();
            try
            {
                // Nothing per-waveform is written while no waveform is selected.
                waveform.PaprAttribute.CurrentValue = 3;
                waveform.Configure(_driver, _channel, new IAttribute[] { waveform.PaprAttribute });
                Assert.Empty(_driver.GetWaveformNames(Source));
                Assert.Null(_driver.GetWrittenValue(Source, paprIds.GlobalContextAttributeId));
                // Without a selected waveform, the PAPR value reads back as NaN instead of the 3
                // set above.
                Assert.True(double.IsNaN(waveform.PaprAttribute.CurrentValue));

                AddWaveform(waveform, file);
                AddWaveform(waveform, file);
                // Added waveforms are named Waveform1, Waveform2 in order, and the newest becomes
                // selected.
                Assert.Equal(new[] { "Waveform1", "Waveform2" }, _driver.GetWaveformNames(Source));
                Assert.Equal("Waveform2", waveform.SelectedWaveformAttribute.CurrentValue);
                Assert.Equal(file, waveform.FilePathAttribute.CurrentValue);

                waveform.SelectedWaveformAttribute.CurrentValue = "Waveform1";
                waveform.PaprAttribute.CurrentValue = 6.5;
                waveform.Configure(_driver, _channel, new IAttribute[] { waveform.SelectedWaveformAttribute, waveform.PaprAttribute });
                Assert.Equal("Waveform1", _driver.GetSelectedWaveformOrEmpty(Source));
                Assert.Equal(6.5, _driver.GetWrittenValue(Source, paprIds.WaveformContextAttributeId, "waveform::Waveform1"));

                // Each waveform keeps its own value, and a query shows the selected waveform's.
                waveform.SelectedWaveformAttribute.CurrentValue = "Waveform2";
                waveform.PaprAttribute.CurrentValue = 9.25;
                waveform.Configure(_driver, _channel, new IAttribute[] { waveform.SelectedWaveformAttribute, waveform.PaprAttribute });
                // Waveform1 is visited twice, to show that switching back shows its own 6.5 again
                // and not the last value written.
                foreach (var (name, papr) in new[] { ("Waveform1", 6.5), ("Waveform2", 9.25), ("Waveform1", 6.5) })
                {
                    waveform.SelectedWaveformAttribute.CurrentValue = name;
                    waveform.Configure(_driver, _channel, new IAttribute[] { waveform.SelectedWaveformAttribute });
                    waveform.Query(_driver, _channel, new BatchedAttributeSetter(null), false, false);
                    Assert.Equal(papr, waveform.PaprAttribute.CurrentValue);
                }

                // Deleting the first of two waveforms selects the one after it.
                delete.CurrentValue = true;
                // The loop ended with Waveform1 selected, so that is the waveform deleted.
                waveform.Configure(_driver, _channel, new IAttribute[] { delete });
                waveform.Query(_driver, _channel, new BatchedAttributeSetter(null), true, false);
                Assert.Equal(new[] { "Waveform2" }, _driver.GetWaveformNames(Source));
                Assert.Equal("Waveform2", waveform.SelectedWaveformAttribute.CurrentValue);
            }
            finally
            {
                File.Delete(file);
            }

            // The temporary file is gone by now, so adding from its path throws
            // FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => AddWaveform(waveform, file));
        }

        [Fact]
        public void GenerationModesDecideWhenToStartAndStop()
        {
            var arb = new ArbConfiguration(Ids, _device);
            var cw = new CWGenModeConfiguration();
            var arbMode = new ArbGenModeConfiguration(Ids, arb);
            var scriptMode = new ScriptGenModeConfiguration(arb);

            // CW and script modes start when asked and do not stop on NotGenerating.
            Assert.True(cw.ShouldInitiate(false));
            Assert.False(cw.ShouldStop(GenerationStatus.NotGenerating));
            Assert.True(scriptMode.ShouldInitiate(false));
            Assert.False(scriptMode.ShouldStop(GenerationStatus.NotGenerating));

            // A continuous waveform starts whenever asked; a finite one only from the run button,
            // and stops once it has been generated.
            Assert.True(arbMode.ShouldInitiate(false));
            Assert.False(arbMode.ShouldStop(GenerationStatus.NotGenerating));
            // Marking the repeat count finite changes both decisions, checked in the next four
            // asserts.
            arbMode.IsWaveformRepeatCountFiniteAttribute.CurrentValue = true;
            Assert.False(arbMode.ShouldInitiate(false));
            Assert.True(arbMode.ShouldInitiate(true));
            Assert.False(arbMode.ShouldStop(GenerationStatus.Generating));
            Assert.True(arbMode.ShouldStop(GenerationStatus.NotGenerating));
        }

        [Fact]
        public void ScriptModeForcesTheChosenScriptTriggersThenClearsTheRequest()
        {
            var script = new ScriptGenModeConfiguration(new ArbConfiguration(Ids, _device));
            var sourceIdInfo = new SourceIdentificationInformation(Source);

            script.ScriptTriggerType.CurrentValue = ScriptTriggerType.ScriptTrigger2;
            // A trigger type with ForceTrigger still false forces nothing.
            script.Execute(_driver, new BatchedAttributeSetter(null), sourceIdInfo);
            Assert.Empty(_driver.ForcedTriggers);

            script.ForceTrigger.CurrentValue = true;
            using (var setter = new BatchedAttributeSetter(null))
            {
                script.Execute(_driver, setter, sourceIdInfo);
            }

            Assert.Equal(new[] { (Source, SoftwareTriggerType.ScriptTrigger2) }, _driver.ForcedTriggers);
            Assert.False(script.ForceTrigger.CurrentValue);

            _driver.ForcedTriggers.Clear();
            // With All, several script triggers are forced. None is never among them, and
            // ScriptTrigger3 is one of those sent.
            script.ScriptTriggerType.CurrentValue = ScriptTriggerType.All;
            script.ForceTrigger.CurrentValue = true;
            script.Execute(_driver, new BatchedAttributeSetter(null), sourceIdInfo);
            Assert.DoesNotContain(_driver.ForcedTriggers, trigger => trigger.Type == SoftwareTriggerType.None);
            Assert.Contains((Source, SoftwareTriggerType.ScriptTrigger3), _driver.ForcedTriggers);
        }

        [Fact]
        public void LOSourcesFollowTheSpecificationAndTheSharedSource()
        {
            // LO channels are set before the LO configuration is built, giving two independent LO
            // configurations in this order.
            _device.AvailableLOChannels = new[] { "lo1", "lo2" };
            var lo = new LOConfiguration(Ids.LOAttributesInfo, _device);
            var loSourceId = Ids.LOAttributesInfo.LOSourceAttributeInfo.AttributeId;
            var (lo1, lo2) = (lo.IndependentLOConfigurations[0], lo.IndependentLOConfigurations[1]);

            lo1.LOSourceAttribute.CurrentValue = "LO In";
            lo2.LOSourceAttribute.CurrentValue = "Secondary";
            lo.Configure(_driver, _channel, new IAttribute[] { lo1.LOSourceAttribute, lo2.LOSourceAttribute });
            // After the two LOs were given different sources, the query reports IndependentPerLO.
            lo.Query(_driver, _channel, new BatchedAttributeSetter(null), true, false);
            Assert.Equal(LOSourceSpecification.IndependentPerLO, lo.LOSourceSpecificationAttribute.CurrentValue);

            // Back to one source for all LOs: every LO takes the first LO's source.
            lo.LOSourceSpecificationAttribute.CurrentValue = LOSourceSpecification.AllLOs;
            lo.Configure(_driver, _channel, new IAttribute[] { lo.LOSourceSpecificationAttribute });
            // Switching to AllLOs copies lo1's "LO In" to lo2 even though only the specification
            // was configured.
            Assert.Equal("LO In", _driver.GetWrittenValue(Source, loSourceId, "lo2"));

            lo.SharedLOSourceAttribute.CurrentValue = "Onboard";
            lo.Configure(_driver, _channel, new IAttribute[] { lo.SharedLOSourceAttribute });
            // The shared source is written to every LO channel.
            Assert.Equal("Onboard", _driver.GetWrittenValue(Source, loSourceId, "lo1"));
            Assert.Equal("Onboard", _driver.GetWrittenValue(Source, loSourceId, "lo2"));
        }

        [Fact]
        public void AutomaticLOAttributeIsWrittenOnlyWhenNotAutomatic()
        {
            // Every write of this LO goes under the "lo0" context.
            var lo = new IndependentLOConfiguration(Ids.LOAttributesInfo, _device, "lo0");
            var attributes = lo.CollectSynchronizedAttributes().ToList();
            var frequency = attributes.OfType<IDoubleAttribute>().First();
            // The automatic flag is taken as the attribute right after the frequency in the
            // collected order.
            var automatic = (IBooleanAttribute)attributes[attributes.IndexOf(frequency) + 1];
            var frequencyId = Ids.LOAttributesInfo.LOFrequencyAttributeInfo.AttributeId;

            frequency.CurrentValue = 5e9;
            lo.Configure(_driver, _channel, new IAttribute[] { frequency, automatic });
            // While automatic is on, the frequency is not written.
            Assert.Null(_driver.GetWrittenValue(Source, frequencyId, "lo0"));

            automatic.CurrentValue = false;
            // Turning automatic off writes the held 5e9 frequency, even though only the automatic
            // flag is in the list.
            lo.Configure(_driver, _channel, new IAttribute[] { automatic });
            Assert.Equal(5e9, _driver.GetWrittenValue(Source, frequencyId, "lo0"));

            automatic.CurrentValue = true;
            // The frequency now has a written value, so the query sets automatic back to false.
            lo.Query(_driver, _channel, new BatchedAttributeSetter(null), true, false);
            Assert.False(automatic.CurrentValue);

            // A copy's layout follows the frequency offset mode that the copy writes and reads.
            var copy = (LOConfiguration)new LOConfiguration(Ids.LOAttributesInfo, _device).Duplicate();
            Assert.Contains(copy.GetAttributesCausingLayoutChange().First(), copy.CollectSynchronizedAttributes());
        }

        private void AddWaveform(WaveformConfiguration waveform, string file)
        {
            waveform.FilePathAttribute.CurrentValue = file;
            // Flipping rather than setting true gives the attribute a new value on every call, so
            // two calls in a row each add a waveform.
            waveform.AddWaveformAttribute.CurrentValue = !waveform.AddWaveformAttribute.CurrentValue;
            waveform.Configure(_driver, _channel, new IAttribute[] { waveform.FilePathAttribute, waveform.AddWaveformAttribute });
            // The path is cleared before the query, so the assertion that it equals the file shows
            // the query read it back.
            waveform.FilePathAttribute.CurrentValue = string.Empty;
            waveform.Query(_driver, _channel, new BatchedAttributeSetter(null), true, false);
        }
    }
}
