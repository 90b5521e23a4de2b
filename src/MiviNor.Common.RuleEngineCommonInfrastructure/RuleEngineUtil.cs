using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiviNor.DataContractsInterface;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex;
using MiviNor.Common.DrateDex.Property;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;
using MiviNor.Enumerations.Rul;
using System.Text;
using System.Globalization;

namespace MiviNor.Common.RuleEngineCommonInfrastructure
{
    /// <summary>
    /// Utility methods related to the RuleEngine.
    /// </summary>
    public static class RuleEngineUtil
    {
        #region Constants

        /// <summary>
        /// Tab separates every field of a report row, so names or values holding a tab will shift
        /// the columns.
        /// </summary>
        public static readonly string ReportFieldSeparator = "\t"; // column separator character

        public static readonly string ReportColObjectId = "ObjectId";

        public static readonly string FeatureClass = "FeatureClass";

        public const char Comma = ',';

        /// <summary>
        /// Suffixes appended to a callout to form tolerance parameter names, e.g. callout "D1"
        /// gives "D1_Lrng" and "D1_Urng".
        /// </summary>
        private static readonly string _upperRangeToken = "_Urng";

        private static readonly string _lowerRangeToken = "_Lrng";
        
        #endregion


        #region Methods

        /// <summary>
        /// Will return the feature class name membeing held in a given feature's parameter data,
        /// or if there is none, null.
        /// </summary>
        /// <param name="featureParameterData"></param>
        /// <returns></returns>
        public static string GetFeatureClassFromParameterData(Dictionary<string, string> featureParameterData)
        {
            string retVal = null;

            // Returns null both when the key is absent and when it is present with a null value; a
            // null dictionary throws.
            if (featureParameterData.ContainsKey(FeatureClass))
            {
                retVal = featureParameterData[FeatureClass];
            }

            return retVal;
        }

        /// <summary>
        /// Will set the given feature class name in a given feature's parameter data list,
        /// unless a feature class name is already present.
        /// </summary>
        /// <param name="featureParameterData"></param>
        /// <param name="featureClassNameToSet"></param>
        public static void SetFeatureClassFromParameterData(Dictionary<string, string> featureParameterData, string featureClassNameToSet)
        {
            // First value wins: an existing feature class is never replaced, even by a different
            // name.
            if (featureParameterData.ContainsKey(FeatureClass) == false)
            {
                featureParameterData[FeatureClass] = featureClassNameToSet;
            }
        }


        /// <summary>
        /// A dictionary that maps out the tolerance codes (upper and lower) to thier respective internal tags.
        /// </summary>
        /// <returns></returns>
        public static Dictionary<FeaturePropertyToleranceCode, string> ListFeaturePropertyToleranceCodeToInternalTagMap()
        {
            // A new map is built on each call, so callers may change it without affecting others.
            var retVal = new Dictionary<FeaturePropertyToleranceCode, string>();

            retVal.Add(FeaturePropertyToleranceCode.LowerLimit, _lowerRangeToken);
            retVal.Add(FeaturePropertyToleranceCode.UpperLimit, _upperRangeToken);

            return retVal;
        }


        /// <summary>
        /// Overwrite (or register if not available) dimensional tolerance values
        /// </summary>
        /// <param name="callout"></param>
        /// <param name="lowTol"></param>
        /// <param name="highTol"></param>
        public static void OverwriteToleranceLimitsInFeatureParameterData(this Dictionary<string, string> featureParameterData, string callout, decimal? lowTol, decimal? highTol)
        {
            // Each limit is written independently; a null limit leaves any existing entry for it
            // untouched.
            if (lowTol.HasValue)
            {
                string paramName = BuildToleranceOverwriteParameterName(callout, FeaturePropertyToleranceCode.LowerLimit);

                // An already present limit for the same callout throws instead of being
                // overwritten, so calling this twice with the same callout and limit fails; a
                // value set earlier for the other limit stays in the dictionary.
                if (featureParameterData.ContainsKey(paramName))
                {
                    // parameter is exists already - how can this happen??
                    throw new ArgumentOutOfRangeException("callout", "Low tolerance overwrite has already been defined once");
                }
                else
                {
                    // otherwise add param
                    featureParameterData[paramName] = lowTol.Value.ToString(CultureInfo.InvariantCulture);
                }
            }

            if (highTol.HasValue)
            {
                string paramName = BuildToleranceOverwriteParameterName(callout, FeaturePropertyToleranceCode.UpperLimit);

                if (featureParameterData.ContainsKey(paramName))
                {
                    // parameter is exists already - how can this happen??
                    throw new ArgumentOutOfRangeException("callout", "High tolerance overwrite has already been defined once");
                }
                else
                {
                    // otherwise add param
                    featureParameterData[paramName] = highTol.Value.ToString(CultureInfo.InvariantCulture);
                }
            }
        }


        /// <summary>
        /// Build up two strings from a list of Key/Value table data key=feature name, val=class contribution, or 
        /// key=gdtsymbol, val=gd&t weightcoefficient
        /// </summary>
        /// <param name="tableData"></param>
        /// <param name="firstString"></param>
        /// <param name="secondString"></param>
        public static void ConvertTableToPairOfStrings(Dictionary<RuleRankingParameters, string> tableData, out string firstString, out string secondString, char tokenSeparator = ',')
        {
            // An empty input yields two nulls rather than two empty strings.
            if (tableData.AnyOpt() == false)
            {
                firstString = null;
                secondString = null;

                return;
            }

            // Enum keys become their names, e.g. a key whose name is X becomes "X".
            var stringTableData = tableData.ToDictionary(d => d.Key.ToString(), d => d.Value);

            ConvertTableToPairOfStrings(stringTableData, tokenSeparator, out firstString, out secondString);
        }

        /// <summary>
        /// Turn a Dictionary into 2 token separated strings
        /// </summary>
        /// <param name="tableData"></param>
        /// <param name="firstString"></param>
        /// <param name="secondString"></param>
        public static void ConvertTableToPairOfStrings(Dictionary<string, string> tableData, out string firstString, out string secondString, char tokenSeparator = ',')
        {
            ConvertTableToPairOfStrings(tableData, tokenSeparator, out firstString, out secondString);
        }

        /// <summary>
        /// Turn a Dictionary into 2 token separated strings
        /// </summary>
        /// <param name="tableData"></param>
        /// <param name="firstString"></param>
        /// <param name="secondString"></param>
        public static void ConvertTableToPairOfStrings(Dictionary<string, string> tableData, char tokenSeparator, out string firstString, out string secondString)
        {
            firstString = null;
            secondString = null;

            // Null or empty input gives null outputs, not empty strings.
            if (tableData == null || tableData.Any() == false)
            {
                return;
            }

            StringBuilder fsBlder = new StringBuilder();
            StringBuilder ssBlder = new StringBuilder();

            // Every token, the last included, is followed by the separator, e.g. {a:1, b:2} gives
            // "a,b," and "1,2,". Both strings follow the same dictionary enumeration, so positions
            // stay paired.
            foreach (var kvp in tableData)
            {
                fsBlder.Append(kvp.Key);
                // Keys or values containing the separator are not escaped, so they split into
                // extra tokens when read back.
                fsBlder.Append(tokenSeparator);

                ssBlder.Append(kvp.Value);
                ssBlder.Append(tokenSeparator);
            }

            firstString = fsBlder.ToString();
            secondString = ssBlder.ToString();
        }

        /// <summary>
        /// Convert 2 token separated strings into a string dictionary
        /// </summary>
        /// <param name="firstString"></param>
        /// <param name="secondString"></param>
        /// <param name="tokenSeparator" />
        /// <returns>a Dictionary Of string,string</returns>
        public static Dictionary<string, string> ConvertPairOfStringsToTable(string firstString,
                                                                             string secondString,
                                                                             char tokenSeparator)
        {
            var retDict = new Dictionary<string, string>();

            // A null or empty string on either side yields an empty dictionary rather than an
            // exception.
            if (string.IsNullOrEmpty(firstString) || string.IsNullOrEmpty(secondString))
            {
                return retDict;
            }

            string[] firstTokens = firstString.Split(tokenSeparator);
            string[] secondTokens = secondString.Split(tokenSeparator);

            // A count mismatch discards all pairs instead of matching a prefix. "a,b," and "1,2,"
            // both give three tokens, the trailing one empty.
            if (firstTokens.Length == 0 || firstTokens.Length != secondTokens.Length)
            {
                return retDict;
            }

            for (var i = 0; i < firstTokens.Length; i++)
            {
                // Empty keys are skipped, which drops the empty last token left by the trailing
                // separator written by ConvertTableToPairOfStrings.
                if (string.IsNullOrEmpty(firstTokens[i]) == false)
                {
                    // Add throws on a repeated key, e.g. "a,a," with "1,2,".
                    retDict.Add(firstTokens[i], secondTokens[i]);
                }
            }

            return retDict;
        }

        /// <summary>
        /// Check if a given property ID will return a NumericValue (true) or a StringValue (false).
        /// </summary>
        /// <param name="propId"></param>
        /// <param name="propCache"></param>
        /// <returns></returns>
        public static bool IsNumeral(PropId propId, PropertyCache propCache)
        {
            bool retVal = false;

            // Undefined and anything below it count as not numeric without consulting the cache.
            if (propId > PropId.Undefined)
            {
                // An id the cache does not know is treated as a string property.
                ITypedProperty tp = propCache.GetPropById(propId);

                if (tp != null)
                {
                    // any kind of basic numeral property type
                    retVal = (tp.PropertyType == PropertyType.NumberBasic ||
                              tp.PropertyType == PropertyType.NumberComplex ||
                              tp.PropertyType == PropertyType.NumberComplexInterval);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Utility method for Diagnostics to turn a given rule type into the apropriate selection mode.
        /// </summary>
        /// <param name="ruleType"></param>
        /// <returns></returns>
        public static RuleTypeSelectionMode GetSelectionModeForASpecificRuleType(RuleType ruleType)
        {
            // Only the four listed rule types map; any other value throws.
            switch (ruleType)
            {
                case RuleType.Custom:
                    return RuleTypeSelectionMode.Custom;
                case RuleType.Recommended:
                    return RuleTypeSelectionMode.Recommended;
                case RuleType.ToolingConsideration:
                    return RuleTypeSelectionMode.ToolingConsideration;
                case RuleType.Prohibited:
                    return RuleTypeSelectionMode.Prohibited;
                default:
                    throw new ArgumentOutOfRangeException("ruleType", "invalid RuleType detected: " + ruleType.ToString());
            }
        }


        /// <summary>
        /// Convert a selection mode to the corresponding list of RuleTypes.
        /// </summary>
        /// <param name="selectionMode"></param>
        /// <returns></returns>
        public static List<short> RuleTypeListFromSelectionMode(RuleTypeSelectionMode selectionMode)
            {
            var retList = new List<short>();

            // Selection modes are tested as bit flags, so a combined mode yields several rule
            // types, always in the order Custom, Recommended, ToolingConsideration, Prohibited. A
            // mode with none of these flags returns an empty list.
            if ((selectionMode & RuleTypeSelectionMode.Custom) == RuleTypeSelectionMode.Custom)
            {
                retList.Add((short)RuleType.Custom);
            }

            if ((selectionMode & RuleTypeSelectionMode.Recommended) == RuleTypeSelectionMode.Recommended)
            {
                retList.Add((short)RuleType.Recommended);
            }

            if ((selectionMode & RuleTypeSelectionMode.ToolingConsideration) == RuleTypeSelectionMode.ToolingConsideration)
            {
                retList.Add((short)RuleType.ToolingConsideration);
            }

            if ((selectionMode & RuleTypeSelectionMode.Prohibited) == RuleTypeSelectionMode.Prohibited)
            {
                retList.Add((short)RuleType.Prohibited);
            }

            return retList;
        }


        /// <summary>
        /// Returns whether a selection mode includes or equals the given rule type.
        /// </summary>
        /// <param name="ruleType"></param>
        /// <param name="selectionMode"></param>
        /// <returns></returns>
        public static bool IsACompatibleType(RuleType ruleType, RuleTypeSelectionMode selectionMode)
        {
            // True only when the rule type's own flag is set in the mode; a rule type outside
            // these four always returns false.
            if (((selectionMode & RuleTypeSelectionMode.Custom) == RuleTypeSelectionMode.Custom) && ruleType == RuleType.Custom)
            {
                return true;
            }

            if (((selectionMode & RuleTypeSelectionMode.Recommended) == RuleTypeSelectionMode.Recommended) && ruleType == RuleType.Recommended)
            {
                return true;
            }

            if (((selectionMode & RuleTypeSelectionMode.ToolingConsideration) == RuleTypeSelectionMode.ToolingConsideration) && ruleType == RuleType.ToolingConsideration)
            {
                return true;
            }

            if (((selectionMode & RuleTypeSelectionMode.Prohibited) == RuleTypeSelectionMode.Prohibited) && ruleType == RuleType.Prohibited)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Writes a collection of IObjectPropertyValue objects into a given file.
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="objPropVals"></param>
        /// <param name="propCache"></param>
        /// <param name="propIdNames"></param>
        public static void WriteIObjectPropertyValuesToFile(StreamWriter sw, List<IObjectPropertyValue> objPropVals, PropertyCache propCache, List<IEntityIdNamePair> propIdNames)
        {
            // A null writer or list writes nothing; a null propCache or propIdNames throws later.
            if (objPropVals == null || sw == null)
            {
                return;
            }

            // objectId first
            IEnumerable<long> distinctObjIds = objPropVals.Select(opv => opv.ObjectId).Distinct();

            // then get the distinct property ID values
            IEnumerable<PropId> distPropIds = objPropVals.Select(opv => opv.PropertyId).Distinct();
            
            // iterate over the distinct id list and write out all row entries
            var distIdToNameMap = new Dictionary<PropId, string>();

            foreach (var pId in distPropIds)
            {
                // SingleOrDefault throws if propIdNames holds the same id twice.
                string pName = propIdNames
                    .Where(idnm => (PropId)idnm.EntityId == pId)
                    .Select(idnm => idnm.EntityName)
                    .SingleOrDefault();

                // A missing or empty name is replaced by fixed text, so every id in the map has a
                // name.
                if (String.IsNullOrEmpty(pName))
                {
                    pName = "unknown property name";
                }

                // add it to the lsit of distinct values only
                if (distIdToNameMap.ContainsKey(pId) == false)
                {
                    distIdToNameMap.Add(pId, pName);
                }
            }

            // start rows
            foreach (var objId in  distinctObjIds)
            {
                // Each row starts "ObjectId<TAB>id<TAB>" and each present cell adds
                // "<TAB>name<TAB>value<TAB>", so a tab pair separates cells and columns differ
                // between rows when cells are missing.
                StringBuilder roWblder = new StringBuilder(ReportColObjectId);
                roWblder.Append(ReportFieldSeparator);
                roWblder.Append(Convert.ToString(objId));
                roWblder.Append(ReportFieldSeparator);
                
                foreach (var pIdNvPair in distIdToNameMap)
                {
                    PropId pId = pIdNvPair.Key;

                    string cellValString = null;

                    // Only one of NumericValue or StringValue is read, chosen by the property
                    // type; the other is ignored.
                    if (IsNumeral(pId, propCache))
                    {
                        // When several entries share an object and property, only the first is
                        // written.
                        decimal? numberVal = objPropVals.Where(opv => opv.PropertyId == pId && opv.ObjectId == objId).Select(opv => opv.NumericValue).FirstOrDefault();
                        if (numberVal.HasValue)
                        {
                            // The number is formatted with the current culture, unlike the
                            // tolerance values above.
                            cellValString = Convert.ToString(numberVal.Value);
                        }
                    }
                    else
                    {
                        string stringVal = objPropVals.Where(opv => opv.PropertyId == pId && opv.ObjectId == objId).Select(opv => opv.StringValue).FirstOrDefault();

                        if (String.IsNullOrEmpty(stringVal) == false)
                        {
                            cellValString = stringVal;
                        }
                    }

                    // write one cell value
                    if (String.IsNullOrEmpty(cellValString) == false)
                    {
                        roWblder.Append(ReportFieldSeparator);

                        // if we have a name, then use it - otherwise simply use the property id as the property identifier
                        string pName = Convert.ToString(pId);
                        if (distIdToNameMap.ContainsKey(pId))
                        {
                            pName = distIdToNameMap[pId];
                        }

                        roWblder.Append(pName);
                        roWblder.Append(ReportFieldSeparator);
                        roWblder.Append(cellValString);
                        roWblder.Append(ReportFieldSeparator);
                    }
                }

                // write entire row
                sw.WriteLine(String.Format("{0}", roWblder));
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Create a tolerance overwrite parameter name given a specific callout text and a tolerance code.
        /// </summary>
        /// <param name="callout"></param>
        /// <param name="tolCode"></param>
        /// <returns></returns>
        private static string BuildToleranceOverwriteParameterName(string callout, FeaturePropertyToleranceCode tolCode)
        {
            // Only lower and upper limits have a suffix; any other code throws.
            switch (tolCode)
            {
                case FeaturePropertyToleranceCode.LowerLimit:
                    return callout + _lowerRangeToken;

                case FeaturePropertyToleranceCode.UpperLimit:
                    return callout + _upperRangeToken;

                default:
                    throw new ArgumentOutOfRangeException("tolCode", "invalid value detected: " + tolCode.ToString());
            }
        }

        #endregion

    }
}
