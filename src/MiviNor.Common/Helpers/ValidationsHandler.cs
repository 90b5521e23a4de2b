/*
 * Checks email addresses against a pattern, either one at a time or as a comma- or
 * semicolon-separated list. A list is split, trimmed and deduplicated, and it is returned only
 * when every entry passes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MiviNor.Common.Helpers
{
    public static class ValidationsHandler
    {
        private static readonly Regex __regex = new Regex(@"^[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Validates that the specified string is a valid email address.
        /// </summary>
        public static bool IsValidEmail(string email)
        {
            return !(string.IsNullOrWhiteSpace(email)) && __regex.IsMatch(email);
        }

        public static List<string> AreEmailsValid(string email, out bool areEmailsValid)

        {

            if (string.IsNullOrEmpty(email))
            {
                areEmailsValid = false;
                return null;
            }

            List<string> listEmailAddresses = new List<string>(email.Split(new[] { ",", ";" }, System.StringSplitOptions.RemoveEmptyEntries));

            listEmailAddresses = listEmailAddresses.Select(eachEmail => eachEmail.Trim()).ToList();

            //Remove any duplicates
            listEmailAddresses = listEmailAddresses.Distinct().ToList();
            // An input made only of separators, such as ",;", splits into an empty list; All then
            // returns true, so the method returns an empty list.
            areEmailsValid = listEmailAddresses.All(IsValidEmail);

            if (areEmailsValid)
            {
                return listEmailAddresses;
            }
            return null;
        }
    }
}
