namespace MiviNor.DataContractsInterface.Iso
{
    /// <summary>
    /// Describes one property defined by ISO 13399 and its mapping to a database property id.
    /// </summary>
    public interface IIsoPropertyInfo
    {
        /// <summary>
        /// The Id of the property as defined in the database.
        /// </summary>
        int PropertyId { get; }

        /// <summary>
        /// The unique identifier for the property in the ISO 13399 Standard.
        /// </summary>
        string BsuCode { get; }

        /// <summary>
        /// The symbol for the property.
        /// </summary>
        string Symbol { get; }

        /// <summary>
        /// The name for the property.
        /// </summary>
        string PreferredName { get; }

        /// <summary>
        /// The definition for the property.
        /// </summary>
        string Definition { get; }

        /// <summary>
        /// The units for the property.
        /// </summary>
        string Unit { get; }

        /// <summary>
        /// Specifies whether or not the property is numeric.
        /// </summary>
        bool IsNumeric { get; }

        /// <summary>
        /// Specifies whether or not the property has more than one value.
        /// </summary>
        bool IsMultiValued { get; }

        /// <summary>
        /// Specifies whether or not the property occurs in a sequence.
        /// </summary>
        bool IsIndexed { get; }
    }
}
