/*
 * String extensions that parse numbers, booleans and dates with the invariant culture, so "1.5"
 * means one and a half whatever the thread culture. The Parse methods throw on bad input, while
 * the TryParse methods report failure through their bool result. The boolean and unquoting helpers
 * delegate to CommonParseUtil. To<T> removes single quotes and then converts through the type's
 * TypeDescriptor converter, with options to allow empty input or to return a default on failure.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace MiviNor.Common.Core
{
	public static class TryParseExtensionMethods
	{
		public static int ParseInvariantInt32(this string value)
		{
			// The integer Parse methods allow surrounding whitespace and a leading sign but no
			// thousands separator, so "1,000" throws.
			return int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static short ParseInvariantInt16(this string value)
		{
			return short.Parse(value, CultureInfo.InvariantCulture);
		}

		public static long ParseInvariantInt64(this string value)
		{
			return long.Parse(value, CultureInfo.InvariantCulture);
		}

		public static byte ParseInvariantByte(this string value)
		{
			return byte.Parse(value, CultureInfo.InvariantCulture);
		}

		public static bool ParseInvariantBoolean(this string value)
		{
			// Accepts "true" or "false" in any case, with surrounding whitespace; booleans do not
			// depend on culture.
			return bool.Parse(value);
		}

		public static float ParseInvariantSingle(this string value)
		{
			return float.Parse(value, CultureInfo.InvariantCulture);
		}

		public static double ParseInvariantDouble(this string value)
		{
			// The floating-point Parse methods accept exponents, so "1e3" parses to 1000.
			return double.Parse(value, CultureInfo.InvariantCulture);
		}

		public static decimal ParseInvariantDecimal(this string value)
		{
			return decimal.Parse(value, CultureInfo.InvariantCulture);
		}

		public static DateTime ParseInvariantDateTime(this string value)
		{
			return DateTime.Parse(value, CultureInfo.InvariantCulture);
		}

		// ------------

		public static bool TryParseInvariantInt32(this string value, out int result)
		{
			// NumberStyles.Number allows thousands separators and a decimal point; "1,000" gives
			// 1000 and "2.0" gives 2, while "2.5" fails for integer types.
			return int.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result);
		}

		public static bool TryParseInvariantInt16(this string value, out short result)
		{
			return short.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result);
		}

		public static bool TryParseInvariantInt64(this string value, out long result)
		{
			return long.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result);
		}

		public static bool TryParseInvariantByte(this string value, out byte result)
		{
			return byte.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result);
		}

		public static bool TryParseInvariantBoolean(this string value, out bool result)
		{
			return bool.TryParse(value, out result);
		}

		public static bool TryParseInvariantSingle(this string value, out float result)
		{
			return float.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result);
		}

		public static bool TryParseInvariantDouble(this string value, out double result)
		{
			// Unlike ParseInvariantDouble, NumberStyles.Number rejects exponents, so "1e3" fails
			// here.
			return double.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result);
		}

		public static bool TryParseInvariantDecimal(this string value, out decimal result)
		{
			return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result);
		}

		public static bool TryParseInvariantDateTime(this string value, out DateTime result, DateTimeStyles styles = System.Globalization.DateTimeStyles.None)
		{
			// The styles argument defaults to None; callers can pass flags such as
			// AssumeUniversal.
			return DateTime.TryParse(value, CultureInfo.InvariantCulture, styles, out result);
		}

		// ------------

		public static bool ToBoolOrDefault(this string value, bool? defaultIfNullOrEmpty_ElseNullToThrow = false, string argumentName = null)
		{
			return CommonParseUtil.ParseBoolean(value, defaultIfNullOrEmpty_ElseNullToThrow, argumentName);
		}

		public static bool? ToNullableBool(this string value, string argumentName = null)
		{
			return CommonParseUtil.ParseNullableBoolean(value, argumentName);
		}

		/// <summary>
		/// This is described at https://msdn.microsoft.com/en-us/library/ee695833(v=vs.110).aspx.  For whatever reason, the "cover"
		/// target of MS Test doesn't support generic methods and therefore this needed to be moved out of the Core.ParseUtil class.
		/// </summary>
		public static T To<T>(this string valueAsString, string argumentNameOpt = null, bool allowNullOrEmpty = true, bool returnDefaultOnFail = false)
		{
			try
			{
				// Remove single (but not double?) quotes because values obtained from flat files will have double-single quotes
				valueAsString = UnSingleQuote(valueAsString);

				// Empty input after unquoting yields default(T), such as 0 or null. Otherwise the
				// ArgumentNullException is caught below and rethrown as
				// ArgumentOutOfRangeException, unless returnDefaultOnFail is set.
				if (string.IsNullOrEmpty(valueAsString))
				{
					if (allowNullOrEmpty)
						return default(T);
					else
						throw new ArgumentNullException(argumentNameOpt ?? "Argument");
				}

				Type type = typeof(T);
				// The converter parses in the current culture, unlike the Invariant methods above;
				// nullable types go through their nullable converter.
				return (T)TypeDescriptor.GetConverter(type).ConvertFromString(valueAsString);
			}
			catch (Exception te)
			{
				// Any failure, including a converter exception or the empty-input throw, returns
				// default(T) when returnDefaultOnFail is set.
				if (returnDefaultOnFail)
					return default(T);

				// The message names the unquoted value, the target type and, if given, the
				// argument, and it keeps the original exception as the inner exception.
				throw new ArgumentOutOfRangeException(
					string.Format("Could not convert value '{0}' to type {1}{2}.", valueAsString, typeof(T).Name,
					(!argumentNameOpt.IsNullOrEmpty() ? " for argument '" + argumentNameOpt + "'" : "")), te);
			}
		}

		public static string UnSingleQuote(this string value)
		{
			return CommonParseUtil.UnSingleQuote(value);
		}

		public static string UnDoubleQuote(this string value)
		{
			return CommonParseUtil.UnDoubleQuote(value);
		}
	}
}
