namespace NationalInstruments.InstrumentFramework.RFSigGen
{
    /// <summary>
    /// Represents an enum attribute.
    /// </summary>
    /// <typeparam name="TEnumType">The type of enum.</typeparam>
    public interface IEnumAttribute<TEnumType> : NationalInstruments.InstrumentFramework.IEnumAttribute<TEnumType>,
        IAttribute,
        IAttributeExchange,
        IViewModelAttributeFactory,
        IUpdateActionFactory,
        IEnumViewModelAttributeFactory,
        IPlotThicknessViewModelAttributeFactory,
        IKeyedEnumViewModelAttributeFactory,
        IDriverAttribute,
        NationalInstruments.InstrumentFramework.IDriverAttribute
    {
        /// <summary>
        /// Returns the duplicate of an IEnumAttribute.
        /// </summary>
        /// <returns>A duplicate <see cref="IEnumAttribute{TEnumType}"/></returns>
        IEnumAttribute<TEnumType> DuplicateEnum();

        /// <summary>Duplicates this enum attribute.</summary>
        /// <returns>A duplicate of this instance.</returns>
        new IEnumAttribute<TEnumType> Duplicate() => DuplicateEnum();
    }
}
