/*
 * Drives an Auto checkbox through another attribute's user-authored state instead of through a
 * boolean driver attribute. Writing true resets the attribute with the stored ID, and reading
 * returns true when that attribute is not user authored.
 */
namespace NationalInstruments.InstrumentFramework.RFSigGen.Internal
{
    internal sealed class AutoBooleanAttributeDriverOperations : IAttributeDriverOperations<bool>
    {
        /// <summary>
        /// ID of the attribute the checkbox governs, not an ID of the checkbox itself.
        /// </summary>
        private readonly int _attributeId;

        public AutoBooleanAttributeDriverOperations(int attributeId)
        {
            _attributeId = attributeId;
        }

        #region IAttributeDriverOperations Members
        public void SetAttributeValue(IDriverOperations driverOperations, IChannelParameters channelParameters,
                                      string contextSpecifier, bool value)
        {
            // False writes nothing here; AutoAttributeConfiguration then writes the primary's own
            // value instead.
            if (value)
            {
                driverOperations.ResetAttribute(channelParameters, _attributeId, contextSpecifier);
            }
        }

        public void GetAttributeValue(IDriverOperations driverOperations, IChannelParameters channelParameters,
                                      string contextSpecifier, bool queryDesired, out bool value)
        {
            bool userAuthored;
            // queryDesired is ignored, and the flag is read the same way in both cases.
            driverOperations.GetAttributeUserAuthored(channelParameters, _attributeId, contextSpecifier, out userAuthored);
            value = !userAuthored;
        }

        #endregion

    }
}
