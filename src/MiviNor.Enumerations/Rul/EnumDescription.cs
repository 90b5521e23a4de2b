using System.ComponentModel;

namespace MiviNor.Enumerations.Rul
{
    /// <summary>
    /// Provides the missing description method for enums in .Net (.Net Standard).
    /// </summary>
    public static class EnumDescription
    {
        /// <summary>
        /// Gets the description of the <see cref="RuleChangeLogType"/>. Displays "Unknown" if no description is provided.
        /// </summary>
        /// <param name="enumeration">The <see cref="RuleChangeLogType"/> provided when the method is called to run.</param>
        /// <returns>The string value of the description.</returns>
        public static string Description(this RuleChangeLogType enumeration)
        {
            // Values other than Undefined, New and Updated fall through to "Unknown", because the
            // switch has no default branch.
            string result = "Unknown";
            switch (enumeration)
            {
                case RuleChangeLogType.Undefined:
                    result = "Undefined";
                    break;
                case RuleChangeLogType.New:
                    result = "New";
                    break;
                case RuleChangeLogType.Updated:
                    result = "Updated";
                    break;
            }
            return result;
        }
        /// <summary>
        /// Gets the description of the <see cref="RuleType"/>. Displays "Unknown" if no description is provided.
        /// </summary>
        /// <param name="enumeration">The <see cref="RuleType"/> provided when the method is called to run.</param>
        /// <returns>The string value of the description.</returns>
        public static string Description(this RuleType enumeration)
        {
            // The texts equal the member names. A rule type added without a case shows as
            // "Unknown".
            string result = "Unknown";
            switch (enumeration)
            {
                case RuleType.Undefined:
                    result = "Undefined";
                    break;
                case RuleType.Test:
                    result = "Test";
                    break;
                case RuleType.Development:
                    result = "Development";
                    break;
                case RuleType.Production:
                    result = "Production";
                    break;
            }
            return result;
        }
    }
}
