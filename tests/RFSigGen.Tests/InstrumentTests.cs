/*
 * Exercises the RF signal generator instrument built by InstrumentFactory against a simulated
 * device and driver, checking every effect through the driver's recorded state. xUnit builds a
 * fresh class instance per test, so each test starts with its own device, driver and instrument.
 * The constructor wraps the one device in a DeviceManager and creates the instrument from that
 * manager and the driver factory. It then opens a session for Source so that status and attribute
 * queries on the driver have something to answer. The helper properties read the run/stop memento
 * and the driver's generation status for that same source, and the tests compare them after each
 * call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RF.Deembedding;
using NationalInstruments.InstrumentFramework.RFSigGen;
using NationalInstruments.InstrumentFramework.RFSigGen.Internal;
using SimulatedRfsg;
using Xunit;
using Instrument = NationalInstruments.InstrumentFramework.RFSigGen.Internal.Instrument;

namespace RFSigGen.Tests
{
    /// <summary>
    /// Job 8: an instrument made by the plug-in's factory on the host stand-in with the simulated
    /// device, before its channel is added (a channel needs the WPF runtime).
    /// </summary>
    public class InstrumentTests
    {
        /// <summary>
        /// Source is channel 0 of the device named below; the rename and relink tests build the
        /// same form with another device name.
        /// </summary>
        private const string Source = "PXI1Slot2/0";
        private readonly SimulatedRfsgDevice _device = new("PXI1Slot2", "Simulated RFSG");
        private readonly SimulatedRfsgDriverFactory _driverFactory;
        private readonly DeviceManager _deviceManager;
        private readonly Instrument _instrument;

        public InstrumentTests()
        {
            // The Driver property reads its driver from this factory, and the instrument is given
            // the same factory, so the test can inspect the driver the instrument drives.
            _driverFactory = new SimulatedRfsgDriverFactory(_device);
            _deviceManager = new DeviceManager(new[] { new DeviceInformation(_device.Name, _device.ModelName, _device) });
            _instrument = (Instrument)new InstrumentFactory().CreateInstrument(new InstrumentConstructorParameters(_deviceManager, _driverFactory));
            // The session a channel would open for its source.
            Driver.CreateSessionForSource(new SourceIdentificationInformation(Source), default);
        }

        private SimulatedRfsgDriver Driver => _driverFactory.Driver;

        /// <summary>
        /// This value is the opposite of the current state, as the first test shows: Stop after
        /// starting and Run after stopping.
        /// </summary>
        private RunStopContent RunStop => _instrument.Memento.RunStopContent.CurrentValue;

        private GenerationStatus Status => Driver.QueryGenerationStatus(new SourceIdentificationInformation(Source));

        [Fact]
        public void StartAndStopMoveRunStopAndGeneration()
        {
            _instrument.StartInstrument();
            Assert.Equal(RunStopContent.Stop, RunStop);
            Assert.Equal(GenerationStatus.Generating, Status);

            _instrument.StopInstrument();
            Assert.Equal(RunStopContent.Run, RunStop);
            Assert.Equal(GenerationStatus.NotGenerating, Status);
        }

        [Fact]
        public void PresetFromThePanelResetsTheDriverAndGenerates()
        {
            // The panel runs the preset inside an update.
            var preset = new UpdateAction(() => _instrument.Preset(), UpdateBehavior.AttributeWritesOnly);
            _instrument.StartInstrument();
            // Writes attribute 1 directly on the driver so the test can see whether the preset
            // clears it.
            Driver.SetDoubleAttribute(new ChannelParameters(Source), 1, string.Empty, 1e9);

            _instrument.UpdateHardwareWithAction(preset);
            // A null written value shows that the preset reset the driver's attributes, while
            // generation carried on.
            Assert.Null(Driver.GetWrittenValue(Source, 1));
            Assert.Equal(GenerationStatus.Generating, Status);
            Assert.Equal(RunStopContent.Stop, RunStop);

            _instrument.StopInstrument();
            // With the instrument stopped, the same preset starts generation again and the
            // instrument reports itself running.
            _instrument.UpdateHardwareWithAction(preset);
            Assert.True(_instrument.IsRunning);
            Assert.Equal(GenerationStatus.Generating, Status);
        }

        [Fact]
        public void CancelAbortsExceptDuringAMonitorModeChange()
        {
            _instrument.StartInstrument();
            // After the mode change, the driver is still generating but the instrument no longer
            // counts itself as running.
            _instrument.ChangeMonitorMode(MonitorMode.Monitor);
            Assert.Equal(GenerationStatus.Generating, Status);
            Assert.False(_instrument.IsRunning);

            ((InstrumentOperations)_instrument.InstrumentOperations).Cancel();
            // Once the mode change has returned, Cancel aborts generation on the driver.
            Assert.Equal(GenerationStatus.NotGenerating, Status);
        }

        [Fact]
        public void RenameAndRelinkReachTheDriver()
        {
            var channel = new ChannelParameters(Source);
            // Writes a value under the old name so the test can see whether it follows the rename.
            Driver.SetDoubleAttribute(channel, 1, string.Empty, 1e9);

            // Renaming from PXI1Slot2 to PXI1Slot3 moves both the written value and the enabled
            // channel to PXI1Slot3/0.
            _instrument.OnRenameDevice(_deviceManager, new DeviceInformation("PXI1Slot3", _device.ModelName, _device), "PXI1Slot2", "PXI1Slot3");
            Assert.Equal(1e9, Driver.GetWrittenValue("PXI1Slot3/0", 1));
            Assert.True(Driver.QueryChannelEnabled("PXI1Slot3/0"));

            // Relinking back returns the value to the original source and leaves nothing under the
            // renamed one.
            _instrument.OnRelinkDevice("PXI1Slot3", "PXI1Slot2");
            Assert.Equal(1e9, Driver.GetWrittenValue(Source, 1));
            Assert.Null(Driver.GetWrittenValue("PXI1Slot3/0", 1));
        }

        [Fact]
        public void DeembeddingTableReachesTheDriverAndAMissingFileIsReportedInTheDriversWords()
        {
            // GetTempFileName creates an empty file, so the first load finds a file that exists.
            var file = Path.GetTempFileName();
            try
            {
                var table = new DeembeddingParameters(file, "Cable", string.Empty);
                _instrument.LoadDeembeddingTableFromFile(table, Source);
                Assert.Equal(new[] { (Source, table) }, Driver.DeembeddingTables);
                Assert.Empty(_instrument.Notifications.Notifications);
            }
            finally
            {
                // Deleting the file here makes the second load below fail.
                File.Delete(file);
            }

            _instrument.LoadDeembeddingTableFromFile(new DeembeddingParameters(file, "Cable", string.Empty), Source);
            // The failed load adds no table, and its single notification begins with the driver
            // name and a colon.
            Assert.Single(Driver.DeembeddingTables);
            Assert.StartsWith(_driverFactory.GetDriverName() + ": ", _instrument.Notifications.Notifications.Values.Single());
        }

        [Fact]
        public void AnIncompleteConfigurationStopsTheInstrument()
        {
            var errorStrategy = new InstrumentErrorStrategy(_driverFactory, Driver, null);
            _instrument.StartInstrument();

            // Returning true shows that the error was handled; the asserts below show it was
            // handled by stopping generation and posting no notification.
            Assert.True(errorStrategy.HandleInstrumentWithError(_instrument, new AggregateException(new InstrumentConfigurationIncompleteException())));

            Assert.False(_instrument.IsRunning);
            Assert.Equal(GenerationStatus.NotGenerating, Status);
            Assert.Empty(_instrument.Notifications.Notifications);
        }

        [Fact]
        public void DataCaptureCollectsTheConfigurationExceptWhileMonitoring()
        {
            var dataItems = new List<IDataItem>();
            _instrument.CollectDataForDataCapture(dataItems);
            // The single data item holds the configuration as JSON, with the run/stop value under
            // Memento0; that value is Run because the instrument was never started.
            var configuration = Newtonsoft.Json.Linq.JObject.Parse(dataItems.Single().Value);
            Assert.Equal("RF Signal Generator", (string)configuration["InstrumentCategory"]);
            Assert.Equal(RunStopContent.Run, configuration["Memento0"].ToObject<RunStopContent>());

            // While the monitor mode is Monitoring, nothing is collected.
            _instrument.Memento.MonitorMode.CurrentValue = MonitorMode.Monitoring;
            dataItems.Clear();
            _instrument.CollectDataForDataCapture(dataItems);
            Assert.Empty(dataItems);
        }

        [Fact]
        public void ABitfileOptionCheckedInTheHeaderStaysChosenWhenTheOldOneIsUnchecked()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            // Two empty files named after the model give the bitfile attribute two options.
            File.WriteAllText(Path.Combine(folder, _device.ModelName + " A.lvbitx"), string.Empty);
            File.WriteAllText(Path.Combine(folder, _device.ModelName + " B.lvbitx"), string.Empty);
            _device.CustomBitfilesFolderName = folder;
            // This instrument is created after the folder is set so that it finds both files;
            // deleting the folder afterwards shows the options were already read.
            var instrument = (Instrument)new InstrumentFactory().CreateInstrument(new InstrumentConstructorParameters(_deviceManager, _driverFactory));
            Directory.Delete(folder, true);
            var bitfile = instrument.Memento.BitfileAttribute.CreateEnumViewModelAttribute(instrument);
            var options = bitfile.SupportedValuesAndInformation.Select(value => new CustomHeaderViewModel.CheckableEnumValue(value, bitfile)).ToList();

            // A radio group checks the new option, then unchecks the old one.
            options[1].IsChecked = true;
            // Unchecking the old option after the new one is checked must not undo the choice.
            options[0].IsChecked = false;
            Assert.Equal(options[1].Name, instrument.Memento.BitfileAttribute.CurrentValue);
        }

        [Fact]
        public void CompositeCapabilitiesAnswerFromTheActiveDevice()
        {
            var other = new SimulatedRfsgDevice("PXI1Slot5", "Other RFSG") { MonitorModeSupported = false };
            var deviceManager = new DeviceManager(new IDeviceInformation[]
            {
                new DeviceInformation(_device.Name, _device.ModelName, _device),
                new DeviceInformation(other.Name, other.ModelName, other)
            });

            // Only the other device matches this model name, so model, product and monitor support
            // come from it, while Sources still lists channel 0 of every device in manager order.
            var composite = new CompositeDeviceCapabilities(deviceManager, deviceManager.GetDeviceInfosWithMatchingProductId(other.ModelName));

            Assert.Equal("Other RFSG", composite.ModelName);
            Assert.Equal("Other RFSG", composite.ProductName);
            Assert.False(composite.MonitorModeSupported);
            Assert.Equal(new[] { Source, "PXI1Slot5/0" }, composite.Sources);
        }
    }
}
