/*
 * Translates comparison operators between their typed spellings and display symbols, and
 * classifies them. ConvertOperatorStringToSymbol folds both spellings of >= and <= into single
 * symbols, and ConvertOperatorSymbolToString maps back only to the first spelling. So "=>" becomes
 * "≥" and then ">=". Any unrecognised input passes through unchanged.
 */
namespace MiviNor.Data
{
    using System;

    public static class OperatorStringHelper
    {
        public const string RangeSymbol = "R";
        public const string BetweenOperatorString = "Between";
        public const string GreaterOrEqualOperatorString = ">=";
        public const string EqualOrGreaterOperatorString = "=>";

        public const string LessOrEqualOperatorString = "<=";
        public const string EqualOrLessOperatorString = "=<";

        public const string LessOperatorString = "<";
        public const string EqualOperatorString = "=";
        public const string ApproxEqualOperatorString = "≈";
        public const string EnterValueInRangeOperatorString = "EnterValueInRange";

        public const string GreaterEqualSymbol = "≥";
        public const string LessEqualSymbol = "≤";
        

        public static string ConvertOperatorStringToSymbol(string operatorString)
        {
            if (operatorString == GreaterOrEqualOperatorString || operatorString == EqualOrGreaterOperatorString)
            {
                return GreaterEqualSymbol;
            }
            else if (operatorString == LessOrEqualOperatorString || operatorString == EqualOrLessOperatorString)
            {
                return LessEqualSymbol;
            }
            else if (String.Equals(operatorString, BetweenOperatorString, StringComparison.OrdinalIgnoreCase))
            {
                // "Between" is matched ignoring case, so "between" also yields "R".
                return RangeSymbol;
            }
            else if (String.Equals(operatorString, EnterValueInRangeOperatorString, StringComparison.OrdinalIgnoreCase))
            {
                // No reverse mapping exists for this one, so converting the resulting "=" back
                // returns "=", not "EnterValueInRange".
                return "=";
            }

            return operatorString;
        }

        public static string ConvertOperatorSymbolToString(string operatorSymbol)
        {
            if (operatorSymbol == GreaterEqualSymbol)
            {
                return GreaterOrEqualOperatorString;
            }
            else if (operatorSymbol == LessEqualSymbol)
            {
                return LessOrEqualOperatorString;
            }
            else if (String.Equals(operatorSymbol, RangeSymbol, StringComparison.OrdinalIgnoreCase))
            {
                return BetweenOperatorString;
            }

            return operatorSymbol;
        }

        public static bool IsRangeOperator(string operatorString)
        {
            return String.Equals(operatorString, BetweenOperatorString, StringComparison.OrdinalIgnoreCase);
        }

        public static bool HasLessOperator(string operatorString)
        {
            // This is true only for "<", "<=" and "=<". The display symbol "≤" is not recognised,
            // so convert symbols back first.
            return operatorString == EqualOrLessOperatorString ||
                       operatorString == LessOrEqualOperatorString || operatorString==LessOperatorString;
        }


    }

}
