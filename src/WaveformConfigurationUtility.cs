using NationalInstruments.Restricted;

namespace NationalInstruments.InstrumentFramework.RFSigGen
{
	/// <summary>
	/// Implements extensions for the waveform functionality in this device.
	/// </summary>
	public static class WaveformConfigurationUtility
	{
		#region Private members
		/// <summary>
		/// Prefix for waveform context specifiers. Example: "Sine1" becomes "waveform::Sine1".
		/// </summary>
		private const string WaveformSpecifier = "waveform::";
		#endregion Private members

        /// <summary>
        /// Determines whether or not the user has selected no waveform in the waveform selection UI.
        /// </summary>
        /// <param name="selectedWaveformAttribute">A waveform attribute.</param>
        public static bool IsNoWaveformSelected(this IEnumAttribute<string> selectedWaveformAttribute)
        {
            return IsNoWaveformSelected(selectedWaveformAttribute.CurrentValue);
        }

        /// <summary>
        /// Determines whether or not the user has selected no waveform in the waveform selection UI.
        /// </summary>
        /// <param name="waveformName">A waveform name.</param>
        public static bool IsNoWaveformSelected(this string waveformName)
        {
            // Exact, case-sensitive match with the placeholder text. A changed UI string would
            // make this return false.
            return waveformName == Constants.NoWaveformSelected;
        }

        /// <summary>
        /// Determines whether or not the user has selected a blank waveform in the waveform selection UI.
        /// </summary>
        /// <param name="selectedWaveformAttribute">A waveform attribute.</param>
        public static bool IsUnnamedWaveformSelected(this IEnumAttribute<string> selectedWaveformAttribute)
        {
            return IsUnnamedWaveform(selectedWaveformAttribute.CurrentValue);
        }

        /// <summary>
        /// Determines whether or not the current waveform selected is blank.
        /// </summary>
        /// <param name="waveformName">A waveform name.</param>
        public static bool IsUnnamedWaveform(this string waveformName)
        {
            // Only the empty string counts as unnamed. A null name returns false.
            return waveformName == Constants.UnnamedWaveformName;
        }

        #region Internal members

        /// <summary>
        /// Given a waveform name, return a context specifier for usage in DriverOperations.
        /// Context specifiers are essentially the waveform specifier with the waveform name appended.
        /// </summary>
        /// <param name="waveformName">The name of the given waveform attribute.</param>
        /// <returns>The context specifier.</returns>
	    public static string GetContext(string waveformName)
		{
			// An empty name gives an empty context, not a bare "waveform::", so callers fall back
			// to the context-free driver calls.
			if (waveformName.IsEmpty())
				return string.Empty;
			return WaveformSpecifier + waveformName;
		}

		#endregion Internal members

	}
}
