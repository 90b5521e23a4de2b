using System;
using System.Collections.Generic;

namespace MiviNor.Common
{
    /// <summary>
    /// Convert a specific Greek symbol sub-string in a text string to a unique Unicode symbol,
    /// so Excel editor (not necessarily MiviNor apps) displays as intended.
    /// Greek symbols used in Catalog Item Property (CIP) definition tables
    /// </summary>
    public class GreekSymbolDecoder
    {
        private readonly string _beta = "BETA";
        private readonly string _gamma = "GAMMA";
        private readonly string _kappa = "KAPPA";
        private readonly string _lambda = "LAMBDA";
        private readonly string _sigma = "SIGMA";
        private readonly string _epsilon = "EPSILON";
        Dictionary<string, string> _greekSymbolNameToUnicode; // key is the Greek symbol name in all capital letters

        /// <summary>
        /// Find the first occurance of a Greek symbol as a sub-string in a specific sentence/sub-sentence/word, which in this case is
        /// the "targetText" string.  If the Greek symbol is found, then replace the ASCII text of Greek symbol with its equivalent
        /// unique Unicode character.  If the input "targetText" string has multiple Greek symbols, then repeat the search for the
        /// remaining "targetText" text.  When all sub-strings (Greek symbol name) are found. then exit.
        /// </summary>
        /// <param name="targetText">Input string with or without a sub-string Greek symbol name (all capital letters)</param>
        /// <returns>Input string with possible replace Greek symbol with its equivalent unique Unicode character</returns>
        public string FindAndDecodeGreekSymbol(string targetText)
        {
            if (string.IsNullOrEmpty(targetText))
            {
                // Empty input returns null rather than an empty string, so callers must handle
                // null.
                return null;
            }

            string scratchTargetText = targetText;
            // This starts as null; string += treats null as empty, so the first append simply sets
            // the value.
            string destTextWithSymbols = null;

            // The table is built only on the first call and then reused by this instance.
            LoadGreekSymbolTable();

            RecursiveFindAndDecodeGreekSymbol(ref scratchTargetText, ref destTextWithSymbols);

            return destTextWithSymbols;
        }

        /// <summary>
        /// Recursively search for Greek Symbol in the sub-string (targetText), then concatenate found and unfound text Greek symbols in destination text.
        /// </summary>
        /// <param name="scratchTargetText">working sub-string</param>
        /// <param name="destTextWithSymbols">destination string</param>
        private void RecursiveFindAndDecodeGreekSymbol(ref string scratchTargetText, ref string destTextWithSymbols)
        {
            foreach (var item in _greekSymbolNameToUnicode)
            {
                string greekSymbol = item.Key;
                // Matching is case-sensitive and finds names anywhere, even inside longer words,
                // so any upper-case BETA becomes β.
                int startIndexGreekSymbol = scratchTargetText.IndexOf(greekSymbol);
                if (startIndexGreekSymbol >= 0)
                {
                    int greekSymbolTextLen = greekSymbol.Length;
                    int searchStringMaxIndex = scratchTargetText.Length;
                    int startIndexAfterGreekSymbol = startIndexGreekSymbol + greekSymbolTextLen;
                    int remainingStringSize = searchStringMaxIndex - startIndexAfterGreekSymbol;
                    // Text before the match is decoded first so names of other letters occurring
                    // earlier keep their order in the output. For example, "BETA_SIGMA2" gives
                    // "β_σ2": the prefix is empty, β is added, then "_SIGMA2" yields "_", σ and
                    // "2".
                    string workingString = scratchTargetText.Substring(0, startIndexGreekSymbol);
                    if (workingString.Length > 0)
                    {
                        RecursiveFindAndDecodeGreekSymbol(ref workingString, ref destTextWithSymbols);
                    }
                    destTextWithSymbols += item.Value;

                    // When the name ends the string, nothing remains to append.
                    if (remainingStringSize > 0)
                    {
                        scratchTargetText = scratchTargetText.Substring(startIndexAfterGreekSymbol, remainingStringSize);
                        RecursiveFindAndDecodeGreekSymbol(ref scratchTargetText, ref destTextWithSymbols);
                    }

                    // Each call splits at one match only; the recursive calls have already handled
                    // the prefix and remainder, so continuing the loop would append text twice.
                    return;
                }
            }
            // no Greek Symbol(s) found, concatenate remaing content of scratchTargetText into destTextWithSymbols
            destTextWithSymbols += scratchTargetText;
            return;
        }

        private void LoadGreekSymbolTable()
        {
            if (_greekSymbolNameToUnicode != null)
            {
                // Table already initialized, return
                return;
            }

            _greekSymbolNameToUnicode = new Dictionary<string, string>();

            // Keys must stay unique, because Add throws on a duplicate name.
            _greekSymbolNameToUnicode.Add(_beta, "β");
            _greekSymbolNameToUnicode.Add(_gamma, "γ");
            _greekSymbolNameToUnicode.Add(_kappa, "κ");
            _greekSymbolNameToUnicode.Add(_lambda, "λ");
            _greekSymbolNameToUnicode.Add(_sigma, "σ");
            _greekSymbolNameToUnicode.Add(_epsilon, "ε");
        }
    }
}
