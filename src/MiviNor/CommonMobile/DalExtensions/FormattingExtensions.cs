/*
 * Small string helpers: building a composite-format placeholder, parsing a decimal written with
 * either a comma or a period as separator, and a null-or-empty check that can be called as an
 * extension method.
 */
using System;

namespace MiviNor.CommonMobile.DalExtensions
{
    public static class FormattingExtensions
    {
        public static string ToStringFormat(this string format, int position = 0)
        {
            // The tripled braces produce literal braces around the position and format; for
            // example, "N2".ToStringFormat(1) returns "{1:N2}".
            return $"{{{position}:{format}}}";
        }

        public static decimal ToDecimal(this string str, int filterDecimalRoundDigits = 0)
        {
            // Both separators are mapped to the current culture's decimal separator, so "1,5" and
            // "1.5" both parse as 1.5. A null str throws here, before the try block.
            str = str.Replace(",", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            str = str.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

            try
            {
                decimal parsed = decimal.Parse(str);
                // Rounding applies only for a positive digit count; zero or a negative count
                // returns the parsed value unchanged.
                if (filterDecimalRoundDigits > 0)
                {
                    parsed = Math.Round(parsed, filterDecimalRoundDigits);
                }

                return parsed;
            }
            catch (Exception e)
            {
                // The input is cut to 100 characters plus "..." so the message stays short; the
                // parse exception is kept as the inner exception.
                if (str.Length > 100)
                    str = str.Substring(0, 100) + "...";
                throw new FormatException(string.Format("Failed to convert {0} to decimal", str), e);
            }
        }

        public static bool IsNullOrEmpty(this string str)
        {
            return string.IsNullOrEmpty(str);
        }
    }
}
