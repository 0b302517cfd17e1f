// Stand-in for the RF signal generator driver: keeps what is written per source, attribute id and
// context, the sessions, the generation state, the forced software triggers, the ports, the loaded
// de-embedding tables, and the waveforms with their files, selection and marker locations, and
// returns them when read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.RF.Deembedding;
using NationalInstruments.InstrumentFramework.RFSigGen;
using IDriverOperations = NationalInstruments.InstrumentFramework.RFSigGen.IDriverOperations;

namespace SimulatedRfsg
{
    /// <summary>
    /// The simulated device coerces nothing, so a written value is both the desired value and the
    /// device's own at once. Reading a value that was never written fails, as the driver does for
    /// an attribute without a value.
    /// </summary>
    public sealed class SimulatedRfsgDriver : IDriverOperations
    {
        private readonly Dictionary<(string Source, int AttributeId, string Context), object> _values = new();
        private readonly HashSet<(string Source, int AttributeId, string Context)> _userAuthored = new();
        private readonly HashSet<string> _sessions = new();
        private readonly HashSet<string> _generatingSources = new();
        private readonly Dictionary<string, SourceWaveforms> _waveforms = new();
        private readonly Dictionary<string, string> _ports = new();

        public SimulatedRfsgDriver(SimulatedRfsgDevice device)
        {
            Device = device;
        }

        public SimulatedRfsgDevice Device { get; }

        /// <summary>The attributes that have a value of their own per waveform.</summary>
        private IEnumerable<IWaveformAttributeInfo> WaveformAttributeInfos
        {
            get
            {
                var infos = Device.AllAttributesInfo.WaveformAttributesInfo;
                return new[] { infos.IQRateAttributeInfo, infos.PaprAttributeInfo, infos.RuntimeScalingAttributeInfo, infos.SignalBandwidthAttributeInfo };
            }
        }

        /// <summary>The de-embedding tables loaded, in order, with the source each is for.</summary>
        public List<(string Source, DeembeddingParameters Parameters)> DeembeddingTables { get; } = new();

        /// <summary>The software triggers forced so far, in order.</summary>
        public List<(string Source, SoftwareTriggerType Type)> ForcedTriggers { get; } = new();

        /// <summary>The value written last to an attribute, or null when none is held.</summary>
        public object GetWrittenValue(string source, int attributeId, string contextSpecifier = "")
            => _values.TryGetValue((source, attributeId, contextSpecifier), out var value) ? value : null;

        #region Attributes

        public void SetBooleanAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, bool value)
            => Write(channelParameters, attributeId, contextSpecifier, value);

        public void GetDesiredBooleanAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out bool value)
            => value = Read<bool>(channelParameters, attributeId, contextSpecifier);

        public void GetBooleanAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out bool value)
            => value = Read<bool>(channelParameters, attributeId, contextSpecifier);

        public void SetDoubleAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, double value)
            => Write(channelParameters, attributeId, contextSpecifier, value);

        public void GetDesiredDoubleAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out double value)
            => value = Read<double>(channelParameters, attributeId, contextSpecifier);

        public void GetDoubleAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out double value)
            => value = Read<double>(channelParameters, attributeId, contextSpecifier);

        public void SetIntegerAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, int value)
            => Write(channelParameters, attributeId, contextSpecifier, value);

        public void GetDesiredIntegerAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out int value)
            => value = Read<int>(channelParameters, attributeId, contextSpecifier);

        public void GetIntegerAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out int value)
            => value = Read<int>(channelParameters, attributeId, contextSpecifier);

        public void SetLongAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, long value)
            => Write(channelParameters, attributeId, contextSpecifier, value);

        public void GetDesiredLongAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out long value)
            => value = Read<long>(channelParameters, attributeId, contextSpecifier);

        public void GetLongAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out long value)
            => value = Read<long>(channelParameters, attributeId, contextSpecifier);

        public void SetStringAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, string value)
            => Write(channelParameters, attributeId, contextSpecifier, value);

        public void GetDesiredStringAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out string value)
            => value = Read<string>(channelParameters, attributeId, contextSpecifier);

        public void GetStringAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out string value)
            => value = Read<string>(channelParameters, attributeId, contextSpecifier);

        /// <summary>The attribute goes back to having no value written by the user.</summary>
        public void ResetAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier)
        {
            var key = (channelParameters.Source, attributeId, contextSpecifier);
            _values.Remove(key);
            _userAuthored.Remove(key);
        }

        public void GetAttributeUserAuthored(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out bool userAuthored)
            => userAuthored = _userAuthored.Contains((channelParameters.Source, attributeId, contextSpecifier));

        #endregion

        #region Sessions and generation

        public void CreateSessionForSource(SourceIdentificationInformation sourceIdInfo, SessionType preferredSessionType)
            => _sessions.Add(sourceIdInfo.Source);

        /// <summary>Generation stops and every value and waveform is dropped; the sessions stay open.</summary>
        public void Reset()
        {
            _generatingSources.Clear();
            _values.Clear();
            _userAuthored.Clear();
            _waveforms.Clear();
        }

        /// <summary>Every source with a session generates.</summary>
        public void Initiate() => _generatingSources.UnionWith(_sessions);

        public void Abort() => _generatingSources.Clear();

        public GenerationStatus QueryGenerationStatus(SourceIdentificationInformation sourceIdInfo)
            => _generatingSources.Contains(sourceIdInfo.Source) ? GenerationStatus.Generating : GenerationStatus.NotGenerating;

        public void ForceTrigger(SourceIdentificationInformation sourceIdInfo, SoftwareTriggerType softwareTriggerType)
            => ForcedTriggers.Add((sourceIdInfo.Source, softwareTriggerType));

        public bool QueryChannelEnabled(string sourceName) => _sessions.Contains(sourceName);

        public bool ShouldStartAfterMonitorModeChange(IEnumerable<string> activeSources) => activeSources.Any(_generatingSources.Contains);

        public bool HasActiveSessions(IEnumerable<string> activeSources) => activeSources.Any(_sessions.Contains);

        public void OnOutputDisabled(string source) => _generatingSources.Remove(source);

        /// <summary>Everything held for the sources of the old device name moves to the new name.</summary>
        public void OnDeviceRenameOrRelink(string oldDeviceName, string newDeviceName)
        {
            string Rename(string source) => source == oldDeviceName || source.StartsWith(oldDeviceName + "/", StringComparison.Ordinal)
                ? newDeviceName + source.Substring(oldDeviceName.Length)
                : source;

            foreach (var entry in _values.ToList())
            {
                _values.Remove(entry.Key);
                _values[(Rename(entry.Key.Source), entry.Key.AttributeId, entry.Key.Context)] = entry.Value;
            }

            foreach (var key in _userAuthored.ToList())
            {
                _userAuthored.Remove(key);
                _userAuthored.Add((Rename(key.Source), key.AttributeId, key.Context));
            }

            foreach (var set in new[] { _sessions, _generatingSources })
            {
                foreach (var source in set.ToList())
                {
                    set.Remove(source);
                    set.Add(Rename(source));
                }
            }

            foreach (var entry in _waveforms.ToList())
            {
                _waveforms.Remove(entry.Key);
                _waveforms[Rename(entry.Key)] = entry.Value;
            }
        }

        public void GetAvailablePaths(string source, bool queryDesired, out string[] availablePaths)
            => availablePaths = Device.AvailablePaths.ToArray();

        public IEnumerable<string> GetPorts(string source) => Device.Ports;

        /// <summary>A source uses the driver's default port until another is set.</summary>
        public string GetPort(string source, bool queryDesired) => _ports.TryGetValue(source, out var port) ? port : Device.Ports.First();

        public void SetPort(string source, string port) => _ports[source] = port;

        /// <summary>Fails when the file does not exist.</summary>
        public void LoadDeembeddingTableFromFile(DeembeddingParameters deembeddingParameters, string source)
        {
            // Only the file's existence is checked; the table's data is never read, and the
            // parameters are just recorded in DeembeddingTables, unlike the driver, which loads
            // the table from the file.
            if (!File.Exists(deembeddingParameters.FilePath))
            {
                throw new FileNotFoundException("The de-embedding table file does not exist.", deembeddingParameters.FilePath);
            }

            DeembeddingTables.Add((source, deembeddingParameters));
        }

        #endregion

        #region Waveforms

        public bool TryClearWaveform(string source, string waveformName)
            => Waveforms(source).Files.Remove(waveformName);

        /// <summary>Fails when the file does not exist.</summary>
        public void ReadAndDownloadWaveformFromFile(string source, string waveformName, string filePath)
        {
            // Only the path is recorded under the waveform's name; nothing is read from the file
            // or downloaded, so a file of any content is accepted, unlike the driver, which reads
            // and downloads the waveform data.
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("The waveform file does not exist.", filePath);
            }

            Waveforms(source).Files[waveformName] = filePath;
        }

        /// <summary>The waveform is downloaded from its file and becomes the selected one.</summary>
        public void AddNewWaveform(string source, string waveformName, string filePath)
        {
            ReadAndDownloadWaveformFromFile(source, waveformName, filePath);
            Waveforms(source).Selected = waveformName;
        }

        public string GetSelectedWaveformOrEmpty(string source) => Waveforms(source).Selected;

        public void SetSelectedWaveform(string source, string selectedWaveform) => Waveforms(source).Selected = selectedWaveform;

        public string GetFilePathOrEmpty(string source, string waveformName)
            => Waveforms(source).Files.TryGetValue(waveformName, out var filePath) ? filePath : string.Empty;

        public IEnumerable<string> GetWaveformNames(string source) => Waveforms(source).Files.Keys.ToList();

        public void SetMarkerEventLocations(string source, string waveformName, IEnumerable<double> locations, int markerIndex)
            => Waveforms(source).MarkerEventLocations[(waveformName, markerIndex)] = locations.ToList();

        public IEnumerable<double> GetMarkerEventLocations(IChannelParameters channelParameters, string waveformName, int markerIndex)
            => Waveforms(channelParameters.Source).MarkerEventLocations.TryGetValue((waveformName, markerIndex), out var locations)
                ? locations
                : Enumerable.Empty<double>();

        /// <summary>This device reads no samples from a waveform file, so it finds no bursts in it.</summary>
        public IEnumerable<double> GetWaveformBurstStartLocations(IChannelParameters channelParameters, string selectedWaveform)
            => Enumerable.Empty<double>();

        public IEnumerable<double> GetWaveformBurstStopLocations(IChannelParameters channelParameters, string selectedWaveform)
            => Enumerable.Empty<double>();

        #endregion

        private void Write(IChannelParameters channelParameters, int attributeId, string contextSpecifier, object value)
        {
            var key = (channelParameters.Source, attributeId, contextSpecifier);
            _values[key] = value;
            _userAuthored.Add(key);
        }

        /// <summary>A per-waveform attribute read by its global id with no context answers for the selected waveform.</summary>
        private T Read<T>(IChannelParameters channelParameters, int attributeId, string contextSpecifier)
        {
            var selected = Waveforms(channelParameters.Source).Selected;
            var waveformInfo = contextSpecifier.Length == 0 && selected.Length > 0
                ? WaveformAttributeInfos.FirstOrDefault(info => info.GlobalContextAttributeId == attributeId)
                : null;
            var key = waveformInfo == null
                ? (channelParameters.Source, attributeId, contextSpecifier)
                : (channelParameters.Source, waveformInfo.WaveformContextAttributeId, WaveformConfigurationUtility.GetContext(selected));
            if (!_values.TryGetValue(key, out var value))
            {
                throw new InvalidOperationException($"Attribute {attributeId} has no value for '{channelParameters.Source}' in context '{contextSpecifier}'.");
            }

            return (T)value;
        }

        private SourceWaveforms Waveforms(string source)
        {
            if (!_waveforms.TryGetValue(source, out var waveforms))
            {
                waveforms = new SourceWaveforms();
                _waveforms[source] = waveforms;
            }

            return waveforms;
        }

        private sealed class SourceWaveforms
        {
            public Dictionary<string, string> Files { get; } = new();

            public string Selected { get; set; } = string.Empty;

            public Dictionary<(string Waveform, int Marker), List<double>> MarkerEventLocations { get; } = new();
        }
    }
}
