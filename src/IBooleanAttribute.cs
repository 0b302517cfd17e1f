namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Represents a boolean attribute with a driver interface.
    /// </summary>
    public interface IBooleanAttribute : NationalInstruments.InstrumentFramework.IBooleanAttribute,
        IAttribute,
        IAttributeExchange,
        IViewModelAttributeFactory,
        IUpdateActionFactory,
        IBooleanViewModelAttributeFactory,
        IEnumViewModelAttributeFactory,
        IDriverAttribute,
        NationalInstruments.InstrumentFramework.IDriverAttribute
    {
        /// <summary>
        /// Creates a duplicate of an IBooleanAttribute.
        /// </summary>
        /// <returns>A duplicate <see cref="IBooleanAttribute"/></returns>
        IBooleanAttribute Duplicate();
    }
}
