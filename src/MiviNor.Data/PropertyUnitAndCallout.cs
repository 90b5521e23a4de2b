/*
 * Caches a property's metric and imperial unit captions and its callout at construction, then
 * returns the caption that matches the requested unit system.
 */
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class PropertyUnitAndCallout : IPropertyUnitAndCallout
    {
        private readonly string _imperialUnitCaption;
        private readonly string _metricUnitCaption;
        private readonly string _callout;

        public PropertyUnitAndCallout(IObjectPropertyValueExtended property)
        {
            // Format was 'metricUnit' + ', ' + 'imperialUnit'.
            var units = DataHelper.GetMetricAndImperialUnitValueFromCsvString(property.Info.FieldUnits);

            // With fewer than two parts both captions stay null; with more, only the first two are
            // used, e.g. "mm, inch" gives metric "mm" and imperial "inch".
            if (units.Length >= 2)
            {
                _metricUnitCaption = units[0];
                _imperialUnitCaption = units[1];
            }

            _callout = property.Info.Callout;
        }

        public string GetCallout()
        {
            return _callout;
        }

        public string GetUnitCaption(Units unit)
        {
            switch (unit)
            {
                case Units.Imperial:
                    return _imperialUnitCaption;

                case Units.Metric:
                    return _metricUnitCaption;

                // Unit values other than Metric and Imperial give an empty string, unlike a
                // missing caption, which gives null.
                default:
                    return string.Empty;
            }
        }
    }
}
