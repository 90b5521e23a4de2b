/*
 * Splits text into rows and fields with a regular expression. Each line of the text yields one
 * match, and that match's captures of the named group Column become the fields of one row, in
 * order. The constructor only stores the text, and GetList runs the whole parse again on each
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

// sample: in:  "Employee Name, Hours Worked, Cost"
//         out: "Employee Name", "Hours Worked", "Cost"
//     also out: "Employee Name, Hours Worked, Cost"   (with enclosing quotes, etc)

namespace MiviNor.Common.Core
{
    public class CsvParser
    {
        /// <summary>
        /// A field that begins with a single or double quote takes the text up to the next quote of
        /// either kind, so it may hold commas but no quotes. Any other field runs up to the next
        /// comma or line end and keeps its spaces. For example, 'a,b',c gives the fields "a,b" and
        /// "c".
        /// </summary>
        private const string Pattern =
@"
            (?xm)                           # Tell the compiler we are commenting (x = IgnorePatternWhitespace)
                                            # and tell the compiler this is multiline (m),
                                            # In Multiline the ^ matches each start line and $ is each EOL
                                            # Pattern Start
            ^(                              # Start at the beginning of the line always
                (?![\r\n]|$)                # Stop the match if EOL or EOF found.
                (?([\x27\x22])              # Regex If to check for single/double quotes
                    (?:[\x27\x22])          # \\x27\\x22 are single/double quotes
                    (?<Column>[^\x27\x22]*) # Match this in the quotes and place in Named match Column
                    (?:[\x27\x22])

                |                           # or (else) part of If when Not within quotes

                    (?<Column>[^,\r\n]*)    # Not within quotes, but put it in the column
                )                           # End of Pattern OR

            (?:,?)                          # Either a comma or EOL/EOF
            )+                              # 1 or more columns of data.";
        private readonly string _csvText;

        public CsvParser(string csvText)
        {
            _csvText = csvText;
        }

        /// <summary>
        /// Blank lines give no row, because the lookahead refuses to start a field at a line end.
        /// For the same reason, a trailing comma adds no empty last field, so "a," gives only "a".
        /// </summary>
        public IList<List<string>> GetList()
        {
            List<List<string>> listList =
                Regex.Matches(_csvText, Pattern, RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline)
                    .Cast<Match>()
                    .Select(match => new
                        {
                            Items = match.Groups["Column"].Captures.Cast<Capture>().Select(capture =>
                                {
                                    if (capture == null)
                                        throw new ArgumentNullException("capture");
                                    return capture.Value;
                                })
                        })
                    .Select(item => new List<string>(item.Items.ToList()))
                    .ToList();
            return listList;
        }
    }
}
