namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Represents an integer attribute with a driver interface.
    /// </summary>
    public interface IIntegerAttribute : NationalInstruments.InstrumentFramework.IIntegerAttribute,
        IAttribute,
        IAttributeExchange,
        IViewModelAttributeFactory,
        IUpdateActionFactory,
        IIntegerViewModelAttributeFactory,
        IDriverAttribute,
        NationalInstruments.InstrumentFramework.IDriverAttribute
    {
        /// <summary>
        /// Creates a duplicate of an IIntegerAttribute.
        /// </summary>
        /// <returns>A duplicate <see cref="IIntegerAttribute"/></returns>
        IIntegerAttribute Duplicate();
    }
}
