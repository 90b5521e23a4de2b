/*
 * Wraps a stored property value as one feed-and-speed result row. Name, numeric value and string
 * value read from and write to the store, and the unit text is looked up for the unit given at
 * construction. With a null store, getters return null and setters do nothing.
 */
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data.FeedAndSpeed
{
    /// <summary>
    /// One result row of a feed and speed model. Name and values are those of the stored property.
    /// </summary>
    public class FeedsAndSpeedsProperty : IFeedsAndSpeedsProperty
    {
        private readonly Units _unit;

        public FeedsAndSpeedsProperty(string propertyCode, IObjectPropertyValueExtended propertyStore, Units unit)
        {
            PropertyCode = propertyCode;
            PropertyStore = propertyStore;
            // The unit is fixed here, so UnitString keeps using it even if the store is replaced.
            _unit = unit;
        }

        public IObjectPropertyValueExtended PropertyStore { get; set; }

        public string PropertyCode { get; set; }

        /// <summary>
        /// These flags live on the row itself and are not written to the store.
        /// </summary>
        public bool IsSelected { get; set; }

        public bool IsFlagged { get; set; }

        public string UnitString => PropertyStore?.ExtractPropertyUnit(_unit);

        public string Name
        {
            // Caption wins when set; PropertyName is shown only while Caption is null, so
            // assigning a null Name brings PropertyName back.
            get { return PropertyStore?.Caption ?? PropertyStore?.PropertyName; }
            set { if (PropertyStore != null) PropertyStore.Caption = value; }
        }

        public decimal? NumericValue
        {
            get { return PropertyStore?.NumericValue; }
            set { if (PropertyStore != null) PropertyStore.NumericValue = value; }
        }

        public string StringValue
        {
            get { return PropertyStore?.StringValue; }
            set { if (PropertyStore != null) PropertyStore.StringValue = value; }
        }
    }
}
