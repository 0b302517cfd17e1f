namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// For internal use only.
    /// </summary>
    public interface IEnumAttributeInfo<TModelType, TDriverType> : IAttributeInfo
    {
        /// <summary>For internal use only.</summary>
        IDriverValueConverter<TModelType, TDriverType> ModelToDriverValueConverter { get; }
    }
}
