namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Abstracts the access to the driver attribute id.
    /// </summary>
    public interface IAttributeInfo
    {
        /// <summary>
        /// Gets the attribute Id.
        /// </summary>
        int AttributeId { get; }
    }
}
