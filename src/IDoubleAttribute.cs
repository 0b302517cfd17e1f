namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Represents a double attribute.
    /// </summary>
    public interface IDoubleAttribute : NationalInstruments.InstrumentFramework.IDoubleAttribute,
        IAttribute,
        IAttributeExchange,
        IViewModelAttributeFactory,
        IUpdateActionFactory,
        IDoubleViewModelAttributeFactory,
        IDriverAttribute,
        NationalInstruments.InstrumentFramework.IDriverAttribute
    {
        /// <summary>
        /// Creates a duplicate of an IDoubleAttribute.
        /// </summary>
        /// <returns>A duplicate <see cref="IDoubleAttribute"/></returns>
        IDoubleAttribute Duplicate();
    }
}
