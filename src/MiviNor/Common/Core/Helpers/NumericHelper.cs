/*
 * Rounding extensions that pick the number of decimal places from the unit, with midpoints always
 * rounded away from zero.
 */
#region using
using System;
#endregion

namespace MiviNor.Common.Core.Helpers
{
	public static class NumericHelper
	{
		/// <summary>
		/// Decimal factor of 1/25.4 that converts millimetres to inches.
		/// </summary>
		public static decimal MmToInch = (decimal) 1 / (decimal) 25.4;

		public static decimal ToFixedNumberPlaces(this decimal number, Enumerations.Constants.Units unit)
		{
			// Inch uses 3 places, and every other unit uses 2; for example, 1.2345 in inches
			// becomes 1.235 and 2.345 in millimetres becomes 2.35.
			int numPlaces = (unit == Enumerations.Constants.Units.Inch ? 3 : 2);
			return Math.Round(number, numPlaces, MidpointRounding.AwayFromZero);
		}

		public static decimal? ToAdvisorDecimalPlaces(this decimal? number, Enumerations.Constants.Units unit)
		{
			// Advisor precision is 5 places for inches and 4 otherwise; a null input stays null
			// through the nullable overload.
			return number.ToFixedNumberPlaces(unit, 5, 4);
		}

		public static decimal ToFixedNumberPlaces(this decimal number, Enumerations.Constants.Units unit,
			int numInchPlaces, int numMetricPlaces)
		{
			return (unit == Enumerations.Constants.Units.Inch
				? Math.Round(number, numInchPlaces, MidpointRounding.AwayFromZero)
				: Math.Round(number, numMetricPlaces, MidpointRounding.AwayFromZero));
		}

		public static decimal? ToFixedNumberPlaces(this decimal? number, Enumerations.Constants.Units unit,
			int numInchPlaces, int numMetricPlaces)
		{
			if (number == null)
				return null;
			return (unit == Enumerations.Constants.Units.Inch
				? Math.Round(number.Value, numInchPlaces, MidpointRounding.AwayFromZero)
				: Math.Round(number.Value, numMetricPlaces, MidpointRounding.AwayFromZero));
		}
	}
}
