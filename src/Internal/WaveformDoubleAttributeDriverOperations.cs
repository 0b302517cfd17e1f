/*
 * Routes double attribute reads and writes to a driver, picking one of two attribute IDs from the
 * context specifier: a context equal to GlobalContext selects the global ID, and any other context
 * selects the waveform ID. The context specifier is passed on to the driver unchanged, together
 * with the chosen ID.
 */
namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    internal sealed class WaveformDoubleAttributeDriverOperations : IAttributeDriverOperations<double>
    {
        private readonly int _globalContextAttributeId;
        private readonly int _waveformContextAttributeId;

        /// <summary>
        /// Compared by string equality in GetAttributeId, so a null context does not match and gets
        /// the waveform ID.
        /// </summary>
        private const string GlobalContext = "";

        public WaveformDoubleAttributeDriverOperations(int globalContextAttributeId, int waveformContextAttributeId)
        {
            _globalContextAttributeId = globalContextAttributeId;
            _waveformContextAttributeId = waveformContextAttributeId;
        }

        public void SetAttributeValue(IDriverOperations driverOperations, IChannelParameters channelParameters, string contextSpecifier, double value)
        {
            var attributeId = GetAttributeId(contextSpecifier);
            driverOperations.SetDoubleAttribute(channelParameters, attributeId, contextSpecifier, value);
        }

        public void GetAttributeValue(IDriverOperations driverOperations, IChannelParameters channelParameters, string contextSpecifier, bool queryDesired, out double value)
        {
            var attributeId = GetAttributeId(contextSpecifier);

            // True reads the desired setting, and false reads the logical device value; both use
            // the same ID.
            if (queryDesired)
            {
                driverOperations.GetDesiredDoubleAttribute(channelParameters, attributeId, contextSpecifier, out value);
            }
            else
            {
                driverOperations.GetDoubleAttribute(channelParameters, attributeId, contextSpecifier, out value);
            }
        }

        private int GetAttributeId(string contextSpecifier)
        {
            // For example, a context of "wfm0" picks _waveformContextAttributeId.
            return contextSpecifier == GlobalContext ? _globalContextAttributeId : _waveformContextAttributeId;
        }
    }
}
