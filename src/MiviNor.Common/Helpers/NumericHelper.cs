/*
 * Rounds decimal measurements to a unit-dependent number of decimal places, always rounding
 * midpoints away from zero; the nullable overload passes null straight through.
 */
using MiviNor.Enumerations.Constants;
using System;

namespace MiviNor.Common.Helpers {
    public static class NumericHelper {
        public static Decimal ToFixedNumberPlaces(this Decimal number, Units unit) {
            // Inches keep 3 places and every other unit keeps 2, so 1.2345 inches becomes 1.235
            // and 1.005 mm becomes 1.01.
            return Math.Round(number, unit == Units.Inches ? 3 : 2, MidpointRounding.AwayFromZero);
        }

        public static Decimal? ToAdvisorDecimalPlaces(this Decimal? number, Units unit) {
            // Fixes the split at 3 places for inches and 2 for any other unit; a null input
            // returns null.
            return number.ToFixedNumberPlaces(unit, 3, 2);
        }

        public static Decimal ToFixedNumberPlaces(this Decimal number, Units unit, int numInchPlaces, int numMetricPlaces) {
            return unit == Units.Inches ? Math.Round(number, numInchPlaces, MidpointRounding.AwayFromZero) : Math.Round(number, numMetricPlaces, MidpointRounding.AwayFromZero);
        }

        public static Decimal? ToFixedNumberPlaces(this Decimal? number, Units unit, int numInchPlaces, int numMetricPlaces) {
            if(number == null)
                return null;
            return unit == Units.Inches ? Math.Round(number.Value, numInchPlaces, MidpointRounding.AwayFromZero) : Math.Round(number.Value, numMetricPlaces, MidpointRounding.AwayFromZero);
        }
    }
}
