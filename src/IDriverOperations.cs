using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Wraps RF signal generator driver calls to simplify driver usage. Typically, driver object should be accessed from driver operations.
    /// </summary>
    /// <seealso cref="IChannelParameters"/>
    public interface IDriverOperations :
        NationalInstruments.InstrumentFramework.IDriverOperations,
        NationalInstruments.InstrumentFramework.RF.IDriverOperations,
        NationalInstruments.InstrumentFramework.RF.Calibration.ISelfCalOperations,
        NationalInstruments.InstrumentFramework.Debug.IDriverOperations,
        NationalInstruments.InstrumentFramework.RF.Deembedding.IDeembeddingOperations
    {
        /// <summary>
        /// Queries the generation status of the instrument.
        /// </summary>
        /// <param name="sourceIdInfo">Parameters for identifying a single logical source.</param>
        /// <returns>Generation Status of the device; generating, not generating, waiting for trigger, unknown.</returns>
        GenerationStatus QueryGenerationStatus(SourceIdentificationInformation sourceIdInfo);

        /// <summary>
        /// Resets the attribute with the given ID in the given source context. The ID must be one
        /// that belongs to that context, so callers of per-waveform attributes must pick the global
        /// or the waveform ID to match the specifier, as WaveformDoubleAttributeDriverOperations
        /// does. No value is returned; whatever the driver does for an unknown ID or context is not
        /// handled here.
        /// </summary>
        void ResetAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier);

        /// <summary>
        /// Get whether the specified attribute was authored by the user/application
        /// or has not default value. Useful for attribute that may have a "special"
        /// default value, e.g. -1 indicating that the attribute value has not
        /// been authored by the user.
        /// </summary>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="attributeId">ID of attribute to query.</param>
        /// <param name="contextSpecifier">Source context of attribute.</param>
        /// <param name="userAuthored">Would be true if the specified attribute was authored by the user/application.</param>
        void GetAttributeUserAuthored(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out bool userAuthored);


        #region IDriverOperations Attribute Get and Set methods

        /// <summary>
        /// Sets the value of a boolean attribute on the Session by Context.
        /// </summary>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="attributeId">ID of attribute to set.</param>
        /// <param name="contextSpecifier">Source context of attribute.</param>
        /// <param name="value">Value to set.</param>
        void SetBooleanAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, bool value);

        /// <summary>
        /// Gets the current desired boolean value of the attribute on a Session by Context.
        /// </summary>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="attributeId">ID of attribute to query.</param>
        /// <param name="contextSpecifier">Source context of attribute.</param>
        /// <param name="value">The queried desired value.</param>
        void GetDesiredBooleanAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out bool value);

        /// <summary>
        /// Gets the current logical device boolean value of the attribute on a Session by Context.
        /// </summary>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="attributeId">ID of attribute to query.</param>
        /// <param name="contextSpecifier">Source context of attribute.</param>
        /// <param name="value">The queried value of device setting.</param>
        void GetBooleanAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out bool value);

        /// <summary>
        /// Sets the value of a double attribute on the Session by Context.
        /// </summary>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="attributeId">ID of attribute to set.</param>
        /// <param name="contextSpecifier">Source context of attribute.</param>
        /// <param name="value">Value to set.</param>
        void SetDoubleAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, double value);

        /// <summary>
        /// Gets the desired current value of the attribute on a Session by Context.
        /// </summary>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="attributeId">ID of attribute to query.</param>
        /// <param name="contextSpecifier">Source context of attribute.</param>
        /// <param name="value">The queried desired value.</param>
        void GetDesiredDoubleAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out double value);

        /// <summary>
        /// Gets the current logical device value of the attribute on a Session by Context.
        /// </summary>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="attributeId">ID of attribute to query.</param>
        /// <param name="contextSpecifier">Source context of attribute.</param>
        /// <param name="value">The queried value of the attribute from the device.</param>
        void GetDoubleAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out double value);

        /// <summary>
        /// Sets the value of an integer attribute on the Session by Context.
        /// </summary>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="attributeId">ID of attribute to set.</param>
        /// <param name="contextSpecifier">Source context of attribute.</param>
        /// <param name="value">Value to set.</param>
        void SetIntegerAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, int value);

        /// <summary>
        /// Gets the desired current value of the attribute on a Session by Context.
        /// </summary>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="attributeId">ID of attribute to query.</param>
        /// <param name="contextSpecifier">Source context of attribute.</param>
        /// <param name="value">The queried desired value.</param>
        void GetDesiredIntegerAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out int value);

        /// <summary>
        /// Gets the logical device value of the attribute on a Session by Context.
        /// </summary>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="attributeId">ID of attribute to query.</param>
        /// <param name="contextSpecifier">Source context of attribute.</param>
        /// <param name="value">The queried value of the attribute from the device.</param>
        void GetIntegerAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out int value);

        /// <summary>
        /// Sets the value of a long attribute on the Session by Context.
        /// </summary>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="attributeId">ID of attribute to set.</param>
        /// <param name="contextSpecifier">Source context of attribute.</param>
        /// <param name="value">Value to set.</param>
        void SetLongAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, long value);

        /// <summary>
        /// Gets the desired current value of the attribute on a Session by Context.
        /// </summary>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="attributeId">ID of attribute to query.</param>
        /// <param name="contextSpecifier">Source context of attribute.</param>
        /// <param name="value">The queried desired value.</param>
        void GetDesiredLongAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out long value);

        /// <summary>
        /// Gets the logical device value of the attribute on a Session by Context.
        /// </summary>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="attributeId">ID of attribute to query.</param>
        /// <param name="contextSpecifier">Source context of attribute.</param>
        /// <param name="value">The queried value of the attribute from the device.</param>
        void GetLongAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out long value);

        /// <summary>
        /// Sets the value of a string attribute on the Session by Context.
        /// </summary>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="attributeId">ID of attribute to set.</param>
        /// <param name="contextSpecifier">Source context of attribute.</param>
        /// <param name="value">Value to set.</param>
        void SetStringAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, string value);

        /// <summary>
        /// Gets the desired current value of the attribute on a Session by Context.
        /// </summary>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="attributeId">ID of attribute to query.</param>
        /// <param name="contextSpecifier">Source context of attribute.</param>
        /// <param name="value">The queried desired value.</param>
        void GetDesiredStringAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out string value);

        /// <summary>
        /// Gets the logical device value of the attribute on a Session by Context.
        /// </summary>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="attributeId">ID of attribute to query.</param>
        /// <param name="contextSpecifier">Source context of attribute.</param>
        /// <param name="value">The queried value of the attribute from the device.</param>
        void GetStringAttribute(IChannelParameters channelParameters, int attributeId, string contextSpecifier, out string value);

        #endregion

        /// <summary>
        /// Gets the available paths that can be selected for a given source within the source route.
        /// </summary>
        /// <param name="source">Source name.</param>
        /// <param name="queryDesired">Whether to query the desired settings or the logical device settings.</param>
        /// <param name="availablePaths">Returns the available paths of the specified source.</param>
        void GetAvailablePaths(string source, bool queryDesired, out string[] availablePaths);

        /// <summary>
        /// Creates a source-oriented session of the specified type, for instance to support source-centric operations like querying available routes.
        /// </summary>
        /// <param name="sourceIdInfo">Parameters for identifying a single logical source.</param>
        /// <param name="preferredSessionType">Session type requested to support subsequent calls.</param>
        void CreateSessionForSource(SourceIdentificationInformation sourceIdInfo, SessionType preferredSessionType);

        /// <summary>
        /// Resets the instrument to a known state; closes all RFSA driver sessions; turns off RF.
        /// Note: <em>This should only be called from application code, never from plugin code.</em>
        /// </summary>
        void Reset();

        /// <summary>
        /// Forces the trigger to send the IQ Data, if the trigger type is software trigger.
        /// </summary>
        /// <param name="sourceIdInfo">Parameters for identifying a single logical source.</param>
        /// <param name="softwareTriggerType">Indicates the type of software trigger event.</param>
        void ForceTrigger(SourceIdentificationInformation sourceIdInfo, SoftwareTriggerType softwareTriggerType);

        /// <summary>
        /// Try to clear the specified waveform, freeing memory on the device.
        /// </summary>
        /// <param name="source">Represents the logical device channel source.</param>
        /// <param name="waveformName">Represents the unique name or ID of the desired waveform.</param>
        /// <returns>True if able to clear specified waveform.</returns>
        bool TryClearWaveform(string source, string waveformName);

        /// <summary>
        /// Downloads the waveform data from the file path.
        /// </summary>
        /// <param name="source">Represents the logical device channel source.</param>
        /// <param name="waveformName">Represents the expected unique name or ID of the waveform that will be read.</param>
        /// <param name="filePath">The path and file name of the waveform to read data from.</param>
        void ReadAndDownloadWaveformFromFile(string source, string waveformName, string filePath);

        /// <summary>
        /// Adds the new waveform as the selected waveform.
        /// </summary>
        /// <param name="source">Represents the logical device channel source.</param>
        /// <param name="waveformName">Represents name or path to a unique waveform.</param>
        /// <param name="filePath">Represents name or path to a unique waveform.</param>
        void AddNewWaveform(string source, string waveformName, string filePath);

        /// <summary>
        /// Gets the selected waveform or Empty if not supported or not selected.
        /// </summary>
        /// <param name="source">Represents the logical device channel source.</param>
        string GetSelectedWaveformOrEmpty(string source);

        /// <summary>
        /// Sets the selected waveform.
        /// </summary>
        /// <param name="source">Represents the logical device channel source.</param>
        /// <param name="selectedWaveform">
        /// The selected waveform is the waveform the device should generate after the selected source is either initiated, downloadWaveform is invoked, or when
        /// the next trigger is received.
        /// </param>
        void SetSelectedWaveform(string source, string selectedWaveform);

        /// <summary>
        /// Gets the file path or an empty string if the name is not recognized or has not been previously downloaded by, for example, <see cref="AddNewWaveform(string, string, string)" />.
        /// </summary>
        /// <param name="source">Represents the logical device channel source.</param>
        /// <param name="waveformName">Represents the unique name or ID of the desired waveform.</param>
        string GetFilePathOrEmpty(string source, string waveformName);

        /// <summary>
        /// Gets an enumeration with the names of all the waveforms that have been downloaded to the device
        /// in the current session.
        /// </summary>
        /// <param name="source">Represents the logical device channel source.</param>
        /// <remarks>Names are returned by reference to simplify performance for the driver.</remarks>
        IEnumerable<string> GetWaveformNames(string source);

        /// <summary>
        /// Sets the location markers for a waveform.
        /// </summary>
        /// <param name="source">Represents the logical device channel source.</param>
        /// <param name="waveformName">Represents name or path to a unique waveform.</param>
        /// <param name="markerIndex">Represents the index of the marker.</param>
        /// <param name="locations">A sorted collection of sample locations in the waveform where the marker event should occur.</param>
        void SetMarkerEventLocations(string source, string waveformName, IEnumerable<double> locations, int markerIndex);

        /// <summary>
        /// Gets the location markers for a waveform and stream.
        /// </summary>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="waveformName">Represents name or path to a unique waveform.</param>
        /// <param name="markerIndex">Represents the index of the marker.</param>
        IEnumerable<double> GetMarkerEventLocations(IChannelParameters channelParameters, string waveformName, int markerIndex);

        /// <summary>
        /// Gets list of start locations of burst(s) in the given waveform.
        /// </summary>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="selectedWaveform">Waveform name.</param>
        IEnumerable<double> GetWaveformBurstStartLocations(IChannelParameters channelParameters, string selectedWaveform);

        /// <summary>
        /// Gets list of stop locations of burst(s) in the given waveform.
        /// </summary>
        /// <param name="channelParameters">Channel parameters.</param>
        /// <param name="selectedWaveform">Waveform name.</param>
        IEnumerable<double> GetWaveformBurstStopLocations(IChannelParameters channelParameters, string selectedWaveform);

        /// <summary>
        /// Queries the ChannelEnabled attribute value from the profile.
        /// </summary>
        /// <param name="sourceName">The name of the source that is being analyzed.</param>
        bool QueryChannelEnabled(string sourceName);

        /// <summary>
        /// Indicates whether any of the sessions related to the given sources should be started. 
        /// Should not start any session when it is disabled in profile.
        /// </summary>
        /// <param name="activeSources">The sources within the session push mode that are in the monitor mode.</param>
        /// <returns>True to indicate at least one source have output enabled and monitor mode enabled and in session push mode, otherwise, false.</returns>
        bool ShouldStartAfterMonitorModeChange(IEnumerable<string> activeSources);

        /// <summary>
        /// Indicates that there are active sessions associated with the specified sources.
        /// </summary>
        /// <param name="activeSources">The list of active sources for checking existence of active sessions.</param>
        /// <returns>True if there are active sessions for the specified sources, otherwise, false.</returns>
        bool HasActiveSessions(IEnumerable<string> activeSources);

        /// <summary>
        /// Called when the device or one of its channels is renamed or relinked to be redirected to a different
        /// resource.
        /// </summary>
        /// <param name="oldDeviceName">The old device name.</param>
        /// <param name="newDeviceName">The new device name.</param>
        void OnDeviceRenameOrRelink(string oldDeviceName, string newDeviceName);

        /// <summary>
        /// Called when the output of the given source is disabled.
        /// </summary>
        /// <param name="source">The source.</param>
        void OnOutputDisabled(string source);
    }
}
