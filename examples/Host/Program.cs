/*
 * Runs the RF signal generator plug-in against a simulated device. The instrument is built from a
 * device manager and a driver factory that share that device, and its one default channel gets a
 * frequency and power level through update actions. After a start, a poll and a stop, the program
 * prints what the simulated driver recorded for the channel's source, then the instrument's
 * notifications.
 */
using System;
using System.Linq;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.RFSigGen;
using SimulatedRfsg;

// The host's part: one simulated device, the plug-in's instrument on it, its channel, an RF
// frequency and power level, a run and a stop.
var device = new SimulatedRfsgDevice("PXI1Slot2", "Simulated RFSG");
var driverFactory = new SimulatedRfsgDriverFactory(device);
var deviceManager = new DeviceManager(new[] { new DeviceInformation(device.Name, device.ModelName, device) });
var instrument = new InstrumentFactory().CreateInstrument(new InstrumentConstructorParameters(deviceManager, driverFactory));

instrument.AddDefaultChannels();
// Single throws unless adding the default channels gave exactly one channel.
var channel = instrument.Memento.Channels.Single();
Console.WriteLine($"Channel {channel.Name.CurrentValue} on {channel.Source.CurrentValue}");

void Set(string helpIdentifier, double value)
{
    // Attributes are found by help identifier, and Single throws if no attribute or more than one
    // carries it.
    var attribute = channel.AllAttributes.Single(candidate => candidate.HelpSource.Identifier == helpIdentifier);
    instrument.UpdateHardwareWithAction(((IUpdateActionFactory)attribute).CreateUpdateAction(value));
}

Set("Rfsg.RF.Frequency", 2.4e9);
Set("Rfsg.RF.PowerLevel", -10);

instrument.StartInstrument();
instrument.Poll();
var status = driverFactory.Driver.QueryGenerationStatus(new SourceIdentificationInformation(channel.Source.CurrentValue));
Console.WriteLine($"Generation status: {status}");
instrument.StopInstrument();

var ids = device.AllAttributesInfo.RFAttributesInfo;
Console.WriteLine($"Driver frequency: {driverFactory.Driver.GetWrittenValue(channel.Source.CurrentValue, ids.FrequencyAttributeInfo.AttributeId)} Hz");
Console.WriteLine($"Driver power level: {driverFactory.Driver.GetWrittenValue(channel.Source.CurrentValue, ids.PowerLevelAttributeInfo.AttributeId)} dBm");
foreach (var notification in instrument.Notifications.Notifications)
{
    Console.WriteLine($"{notification.Key}: {notification.Value}");
}
