namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Represents a string attribute with a driver interface.
    /// </summary>
    public interface IStringAttribute : NationalInstruments.InstrumentFramework.IStringAttribute,
        IAttribute,
        IAttributeExchange,
        IViewModelAttributeFactory,
        IUpdateActionFactory,
        IStringViewModelAttributeFactory,
        IColorViewModelAttributeFactory,
        IDriverAttribute,
        NationalInstruments.InstrumentFramework.IDriverAttribute
    {
        /// <summary>
        /// Returns duplicate of IStringAttribute.
        /// </summary>
        /// <returns>A duplicate <see cref="IStringAttribute"/></returns>
        IStringAttribute Duplicate();
    }
}
