using System.Collections.Generic;
using MiviNor.Enumerations.Constants;


namespace MiviNor.DataContractsInterface
{
    public interface IObjectHierWithValues: IDatabaseObject
    {
        /// <summary>
        /// Null at the root of the hierarchy.
        /// </summary>
        long? ParentObjId { get; set; }
        /// <summary>
        /// Values may hold several entries; the getters return null when the property is missing.
        /// </summary>
        IEnumerable<IObjectPropertyValue> Values { get; set; }

        /// <summary>
        /// Display name taken from the values.
        /// </summary>
        string NodeName { get; }

        /// <summary>
        /// Get the string property A value from the instance of IHierarchy
        /// </summary>
        /// <param name="propertyId"></param>
        /// <returns>string value, or null if not value found for the property key</returns>
        string GetStringValue(PropId propertyId);

        /// <summary>
        /// Get the numeric property A value from the instance of IHierarchy
        /// </summary>
        /// <param name="propertyId"></param>
        /// <returns>numeric value, or null if not value found for the property key</returns>
        decimal? GetNumericValue(PropId propertyId);
    }
}
