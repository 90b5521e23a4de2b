/*
 * Pairs a stored property value with the typed property that describes it, so the value can report
 * its property name, callout and unit text.
 */
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// Property value together with the typed property it belongs to.
    /// </summary>
    public class ObjectPropertyValueExtended : ObjectPropertyValue, IObjectPropertyValueExtended
    {
        /// <summary>
        /// Leaves Info null, so PropertyName and Callout are null and ExtractPropertyUnit returns
        /// an empty string.
        /// </summary>
        public ObjectPropertyValueExtended()
        {
        }

        public ObjectPropertyValueExtended(ITypedProperty info)
        {
            Info = info;
        }

        /// <summary>
        /// Copies the ids and the numeric, string and date values field by field; the given value
        /// itself is not kept, and a null value throws.
        /// </summary>
        public ObjectPropertyValueExtended(ITypedProperty info, IObjectPropertyValue value) : this(info)
        {
            ObjectId = value.ObjectId;
            PropertyId = value.PropertyId;
            NumericValue = value.NumericValue;
            StringValue = value.StringValue;
            DateValue = value.DateValue;
        }

        public ITypedProperty Info { get; private set; }

        public string PropertyName => Info?.Name;

        public string Callout => Info?.Callout;

        public string Caption { get; set; }

        /// <summary>
        /// Without typed property information there is no unit text.
        /// </summary>
        public string ExtractPropertyUnit(Units unit)
        {
            return Info == null ? string.Empty : new PropertyUnitAndCallout(this).GetUnitCaption(unit);
        }
    }
}
