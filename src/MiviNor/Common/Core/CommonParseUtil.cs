using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MiviNor.Enumerations.Config;

namespace MiviNor.Common.Core
{
    /// <summary>
    /// Static helpers; every method takes its inputs as arguments and keeps no state.
    /// </summary>
    public static class CommonParseUtil
    {
        /// <summary>
        ///     This function exist because we cannot constrain the underlying type in
        ///     Typescript --to integer within generic functions.  Instead caller should
        ///     directly use the following version of funciton
        ///     <see cref="NullableEnumFromString{T}" />.
        ///     Returns null if input is a blank string or can't be parsed,
        ///     otherwise returns specified enumerated value.
        ///     If exceptionIfNameEmpty is true, this function will return specified
        ///     enumerated value or throw an exception; it will never return null.
        ///     If exceptionOnFailedConversion is false, an unrecognized value gives
        ///     defaultIfEmptyOrNull instead of throwing.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="enumString"></param>
        /// <param name="exceptionIfNameEmpty"></param>
        /// <param name="defaultIfEmptyOrNull"></param>
        /// <param name="enumValueMustBeDefined"></param>
        /// <param name="argNameForThrow"></param>
        /// <param name="exceptionOnFailedConversion"></param>
        /// <returns></returns>
        public static T EnumFromString<T>(this string enumString, string argNameForThrow = null
            , T defaultIfEmptyOrNull = default(T)
            , bool enumValueMustBeDefined = false
            , bool exceptionIfNameEmpty = false
            , bool exceptionOnFailedConversion = true)
            where T : struct, IComparable
        {
            // Passes enumValueMustBeDefined through as the integer-only check, so a defined-name
            // check never happens here.
            T? valueOut;
            try
            {
                valueOut = NullableEnumFromString<T>(enumString, argNameForThrow, enumValueMustBeDefined
                    , exceptionIfNameEmpty);
            }
            catch (ArgumentOutOfRangeException) when (!exceptionOnFailedConversion)
            {
                valueOut = null;
            }
            return valueOut ?? defaultIfEmptyOrNull;
        }

        public static bool TryGetEnumsFromStringCsv<T>(string enumString, out List<T> values)
            where T : struct, IComparable
        {
            // Always a new list, even when false is returned, so callers never get a null out
            // value.
            values = new List<T>();

            if (!ReflectionHelper.IsEnum(typeof(T)))
                return false;

            // Trimmed before splitting, so quotes only around the whole list are removed, not
            // around each item.
            enumString = UnSingleQuote(enumString).Trim();

            foreach (string credentialClaim in enumString.SplitCsv(false, true))
            {
                T credentialClaimOut;
                // Unknown names are skipped silently, and parsing is case sensitive here, unlike
                // NullableEnumFromString.
                if (Enum.TryParse(credentialClaim, out credentialClaimOut))
                    values.Add(credentialClaimOut);
            }
            // True only when at least one item parsed.
            return values.AnyOpt(null);
        }

        /// <summary>
        ///     Unfortunately constraint system isn't able to detect that <see cref="enumString" />
        ///     may throw an argument error if is not an enumerated type not supplying a
        ///     "where" constraint to additionally specify that T must also "struct", i.e.
        ///     where T : struct, IComparable
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="enumString"></param>
        /// <param name="throwIfNullOrEmpty"></param>
        /// <param name="enumIntegerValueMustExist">
        ///     Ignored if 'enumString' isn't an integral value
        ///     (e.g. 124 or -12).  Otherwise, 'enumString' must
        ///     correspond to a defined enumerated value.
        /// </param>
        /// <param name="argNameForThrow"></param>
        /// <returns></returns>
        public static T? NullableEnumFromString<T>(string enumString, string argNameForThrow = null
            , bool enumIntegerValueMustExist = false
            , bool throwIfNullOrEmpty = false)
            where T : struct, IComparable
        {
            // The type name is the fallback, so exception messages always name something.
            argNameForThrow = argNameForThrow ?? typeof(T).Name;

            if (!ReflectionHelper.IsEnum(typeof(T)))
                throw new ArgumentException("Generic type <T> be an enumerated type (not '" + typeof(T)
                    + "').", "T");

            // Quotes come off before the empty check, so a quoted empty value counts as empty.
            enumString = UnSingleQuote(enumString);
            if (string.IsNullOrEmpty(enumString))
            {
                if (throwIfNullOrEmpty)
                    throw new ArgumentNullException(argNameForThrow, "Argument '" + argNameForThrow + "' was null or empty.");
                return null;
            }
            // Trimmed only after the empty check, so an all-whitespace value reaches Enum.Parse
            // and ends up as ArgumentOutOfRangeException, not the null result.
            enumString = enumString.Trim();
            T valueOut;
            try
            {
                int i;
                // An integer string is taken as a raw value. For example "7" becomes (T)7 even
                // when nothing is defined for 7, unless the flag is set. An undefined integer with
                // the flag set is rejected.
                if (enumString.TryParseInvariantInt32(out i)
                    && (!enumIntegerValueMustExist || Enum.IsDefined(typeof(T), i)))
                    valueOut = (T)(object)i;
                else if (enumIntegerValueMustExist && enumString.TryParseInvariantInt32(out i))
                    throw new ArgumentOutOfRangeException(argNameForThrow);
                else
                    valueOut = (T)Enum.Parse(typeof(T), enumString, true);
            }
            catch (Exception)
            {
                // Every parse failure is reported as this one exception type, whatever Enum.Parse
                // threw.
                throw new ArgumentOutOfRangeException(argNameForThrow
                    , "Argument '" + argNameForThrow + "' contained unrecognized value '" + enumString + "'.");
            }
            return valueOut;
        }

        /// <summary>
        ///     WARNING: ideally this would be the only method exposed since it
        ///     supports lists or singleton enums (Log comparisons seemed to indictate
        ///     that this more robust function doesn't significantly increase 
        ///     computation time, and prevents
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="enumListString">comma delimited list of one or more lower CamelCase enumerated values</param>
        /// <param name="enumValueMustBeDefined"></param>
        /// <param name="argNameForThrow"></param>
        /// <returns></returns>
        public static List<T> EnumListFromStringOpt<T>(string enumListString, string argNameForThrow = null
            , bool enumValueMustBeDefined = false)
            where T : struct, IComparable
        {
            List<T> outList = new List<T>();
            // Split is plain comma splitting with no quote handling. An empty item between commas
            // gives the default value, not an error.
            enumListString = UnSingleQuote(enumListString);
            if (!string.IsNullOrEmpty(enumListString))
            {
                List<string> enumStrings = enumListString.Split(',').ToList();
                outList.AddRange(enumStrings.Select(enumString
                    => EnumFromString<T>(enumString, argNameForThrow, enumValueMustBeDefined: enumValueMustBeDefined)));
            }
            return outList;
        }

        public static string UnSingleQuote(string s)
        {
            return s.TrimSingleQuotes();
        }

        public static string UnDoubleQuote(string s)
        {
            return s.TrimDoubleQuotes();
        }

        /// <summary>
        /// Fully leading and trailing whitespaces must be handled by caller (e.g. trimmed)
        /// </summary>
        /// <param name="publisherWithStagingOpt"></param>
        /// <param name="defaultIfEmptyOrNull"></param>
        /// <param name="publisherIdOut"></param>
        /// <param name="stagingArea"></param>
        /// <returns></returns>
        public static bool TryDecodePublisherIdOrNameWithStagingOpt(string publisherWithStagingOpt
            , PublisherId defaultIfEmptyOrNull
            , out PublisherId publisherIdOut
            , out bool stagingArea)
        {
            string publisherStr = publisherWithStagingOpt;
            stagingArea = false;
            // The suffix test ignores case using the current culture. For example "AcmeStaging"
            // becomes "Acme" with stagingArea true.
            if (publisherStr != null && publisherStr.EndsWith("Staging", StringComparison.CurrentCultureIgnoreCase))
            {
                stagingArea = true;
                publisherStr = publisherStr.Substring(0, publisherStr.Length - "Staging".Length);
            }
            // A bare "Staging" leaves an empty string and so also returns the default with true.
            if (publisherStr == null || !publisherStr.Any())
            {
                publisherIdOut = defaultIfEmptyOrNull;
                return true;
            }
            // Case sensitive, and numeric strings parse even if the value is undefined.
            return Enum.TryParse(publisherStr, out publisherIdOut)
                ;
        }

        /// <summary>
        /// string.Empty and whitespace string are treated like null.
        /// </summary>
        /// <param name="boolStringOpt"></param>
        /// <param name="sourceNameOpt">name of argument, e.g. property name</param>
        /// <param name="sourceType">Description of object type with the property named 'sourceNameOpt' (if sourceNameOpt is not null) </param>
        /// <returns></returns>
        public static bool? ParseNullableBoolean(string boolStringOpt
            , string sourceNameOpt = null
            , string sourceType = "Argument")
        {
            // The blank test runs before unquoting, so "''" is not null here and goes on to
            // ParseBoolean.
            if (boolStringOpt.IsNullOrEmptyOrWhiteSpace())
                return null;
            return ParseBoolean(boolStringOpt, null, sourceNameOpt, sourceType);
        }

        /// <summary>
        ///     Interprets a (trimmed) string against a select few values that
        ///     it checks (no case sensitivty) for set membership in each of the
        ///     respective sets for values
        ///     {"y","yes","true","t","1",   "x"}
        ///     {"n","no","false","f","0"}
        ///     otherwise results in an exception being thrown
        /// </summary>
        /// <param name="boolString">
        /// string must be an non-sentinel value (i.e can't be null,empty or
        /// only whitespaces).  If <see cref="defaultIfNullOrEmpty_ElseNullToThrow"/> has a
        /// value then  if and only if this is "true" does this provided default
        /// value returned when <see cref="boolString"/> is null,empty or only whitespaces
        /// an exception is thrown
        /// </param>
        /// <param name="defaultIfNullOrEmpty_ElseNullToThrow">
        /// This default value is returned if and only if <see cref="boolString"/>
        /// is a null,empty or only whitespaces value, and otherwise an exception is thrown
        /// </param>
        /// <param name="sourceNameOpt">name of argument, e.g. property name</param>
        /// <param name="sourceType">Description of object type with the property named 'sourceNameOpt' (if sourceNameOpt is not null) </param>
        /// <returns></returns>
        public static bool ParseBoolean(string boolString, bool? defaultIfNullOrEmpty_ElseNullToThrow
            , string sourceNameOpt = null
            , string sourceType = "Argument")
        {
            boolString = UnSingleQuote(boolString);
            string sourceName = sourceNameOpt ?? "Unknown";
            // The check comes after unquoting, so a quoted blank also takes the default or throws.
            if (boolString.IsNullOrWhitespace())
            {
                if ( defaultIfNullOrEmpty_ElseNullToThrow.HasValue )
                    return defaultIfNullOrEmpty_ElseNullToThrow.Value;
                throw new ArgumentNullException(sourceName);
            }
            boolString = boolString.Trim();
            // The lists go beyond the summary: "pass" and "fail" are accepted as well.
            string[] acceptableTrueStrings = new[] {"y", "yes", "true", "t", "1", "x", "pass"};
            string[] acceptableFalseStrings = new[] { "n", "no", "false", "f", "0", "fail" };
            if (acceptableTrueStrings.ContainsIgnoreCaseOpt(boolString))
                return true;
            if (acceptableFalseStrings.ContainsIgnoreCaseOpt(boolString))
                return false;
            throw new ArgumentOutOfRangeException(sourceName, sourceType + " '" + sourceName + "' contained unrecognized boolean value '" + boolString + "'");
        }

        /// <summary>
        ///     Returned string is never null.  If there are no sub fields,
        ///     <see cref="value" /> is returned, otherwise the portion of value preceding the
        ///     subfield delimiter.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string FirstSubField(string value)
        {
            // ⁞ is the subfield delimiter. For example "abc⁞def" gives "abc". A null value throws.
            int indexOf = value.IndexOf('⁞');
            if (indexOf < 0)
                return value;
            if (indexOf == 0)
                return "";
            return value.Substring(0, indexOf);
        }

        /// <summary>
        ///     If <see cref="nameWithOptionalSuffix" /> does not have a version suffix
        ///     nor base name suffix, null is returned,
        ///     otherwise the portion of <see cref="nameWithOptionalSuffix" />
        ///     starting (inclusive) with the suffix marker, i.e. starting
        ///     with hash or base name version.
        ///     This always includes the suffix if it exists.
        /// </summary>
        /// <param name="nameWithOptionalSuffix"></param>
        /// <param name="padRightWithZeros">
        ///     Currently ignored.
        /// </param>
        /// <returns></returns>
        public static string VerisionSuffixOf(string nameWithOptionalSuffix, bool padRightWithZeros = false)
        {
            // '#' is looked for before '@'. For example "CatX@678#00" gives "#00" and "CatX@678"
            // gives "@678".
            int indexOf = nameWithOptionalSuffix.IndexOf('#');
            if (indexOf < 0)
                indexOf = nameWithOptionalSuffix.IndexOf('@');
            // A marker at position 0 is treated as no suffix, so "#00" alone returns null.
            if (indexOf <= 0)
                return null;
            string verisionSuffixOut = nameWithOptionalSuffix.Substring(indexOf);
            return verisionSuffixOut;
        }

        /// <summary>
        ///     If <see cref="nameWithOptionalSuffix" /> does not have a version suffix
        ///     nor base name suffix, null is returned,
        ///     otherwise the portion of <see cref="nameWithOptionalSuffix" />
        ///     starting (inclusive) with the base-name marker, but not the version suffix.
        /// </summary>
        /// <param name="nameWithOptionalSuffix"></param>
        /// <returns></returns>
        public static string VerisionBaseSuffixOf(string nameWithOptionalSuffix)
        {
            int? baseVersion;
            return VerisionBaseSuffixOf(nameWithOptionalSuffix, out baseVersion);
        }

        /// <summary>
        ///     If <see cref="nameWithOptionalSuffix" /> does not have a version suffix
        ///     nor base name suffix, null is returned,
        ///     otherwise the portion of <see cref="nameWithOptionalSuffix" />
        ///     starting (inclusive) with the base-name marker, but not the version suffix.
        /// </summary>
        /// <param name="nameWithOptionalSuffix"></param>
        /// <param name="suffixIncrementOpt"></param>
        /// <returns></returns>
        public static string VerisionBaseSuffixOf(string nameWithOptionalSuffix, out int? suffixIncrementOpt)
        {
            suffixIncrementOpt = null;
            string versionSuffixOpt = VerisionSuffixOf(nameWithOptionalSuffix);
            if (versionSuffixOpt != null)
            {
                // The suffix from VerisionSuffixOf starts with '#' whenever one exists, so '@' is
                // found here only when there was no '#'.
                int indexOf = versionSuffixOpt.IndexOf('@');
                // A bare trailing '@' is left as it is and no increment is set.
                if (indexOf >= 0 && versionSuffixOpt.Length > indexOf + 1)
                {
                    int incrementOut;
                    // A number that does not parse leaves the increment null, but the suffix is
                    // still cut.
                    if (int.TryParse(versionSuffixOpt.Substring(indexOf + 1), out incrementOut))
                        suffixIncrementOpt = incrementOut;
                    // For example "@678" gives increment 678 and null, since nothing comes before
                    // the '@'.
                    versionSuffixOpt = indexOf == 0 ? null : versionSuffixOpt.Substring(0, indexOf);
                }
            }
            return versionSuffixOpt;
        }

        /// <summary>
        ///     If <see cref="newNameSuffixOpt" /> is null or empty,
        ///     <see cref="nameWithOptionalSuffix" /> is returned,
        ///     otherwise the original name with any pre-existing versioning
        ///     is returned with <see cref="newNameSuffixOpt" /> appended
        ///     i.e.
        ///     nameWithNiceSuffix = Resuffix(nameWithRawSuffix, "@946#00");
        /// </summary>
        /// <param name="nameWithOptionalSuffix"></param>
        /// <param name="newNameSuffixOpt"></param>
        /// <returns></returns>
        public static string Resuffix(string nameWithOptionalSuffix, string newNameSuffixOpt)
        {
            if (newNameSuffixOpt.IsNullOrEmpty())
                return nameWithOptionalSuffix;
            string unsuffixedName = UnSuffixedName(nameWithOptionalSuffix);
            // A lone "#" means the versioning is stripped without any new suffix.
            if ((newNameSuffixOpt ?? "") == "#")
                return unsuffixedName;
            return unsuffixedName + newNameSuffixOpt;
        }

        /// <summary>
        ///     If <see cref="nameWithOptionalSuffix" /> does not have a version suffix
        ///     nor base name suffix, <see cref="nameWithOptionalSuffix" /> is returned,
        ///     otherwise returns <see cref="nameWithOptionalSuffix" />,
        ///     sans version or base name.
        ///     For example, if <see cref="nameWithOptionalSuffix" /> = "CatX@678#00",
        ///     "CatX@678" shall be returned.
        /// </summary>
        /// <param name="nameWithOptionalSuffix"></param>
        /// <returns></returns>
        public static string UnSuffixedName(string nameWithOptionalSuffix)
        {
            // Marker search matches VerisionSuffixOf, so the two split the name at the same point.
            int indexOf = nameWithOptionalSuffix.IndexOf('#');
            if (indexOf < 0)
                indexOf = nameWithOptionalSuffix.IndexOf('@');
            if (indexOf <= 0)
                return nameWithOptionalSuffix;
            return nameWithOptionalSuffix.Substring(0, indexOf);
        }

        public static string UnIncrementalledName(string nameWithOptionalIncremental)
        {
            int indexOf = nameWithOptionalIncremental.IndexOf('@');
            // Cuts at the first '@', so any '#' after it is dropped too. A leading '@' keeps the
            // whole name.
            if (indexOf <= 0)
                return nameWithOptionalIncremental;
            return nameWithOptionalIncremental.Substring(0, indexOf);
        }

        /// <summary>
        ///     Returned string is never null.  If there are no version notations,
        ///     <see cref="typedNameWithOptionalVersion" /> is returned, otherwise the
        ///     portion of <see cref="typedNameWithOptionalVersion" />
        ///     preceding the base-name or hash marker.  This base name or hash
        ///     marker indicates version information that may be undergoing its
        ///     own tiem/date sensitive processing.  This notation is stripped.
        /// </summary>
        /// <param name="typedNameWithOptionalVersion"></param>
        /// <returns></returns>
        public static T ExtractId<T>(string typedNameWithOptionalVersion)
            where T : struct, IComparable
        {
            // Only the part before the marker is parsed. Blank input gives default(T) rather than
            // throwing.
            return EnumFromString<T>(UnSuffixedName(typedNameWithOptionalVersion),
                "typedNameWithOptionalVersion"
                , enumValueMustBeDefined: true);
        }

        public static string LocalToNetworkAdminPath(string localDiskPath, string serverShortMachineName)
        {
            // A drive-letter path becomes an admin share. For example "C:\data" on server S gives
            // "\\S\C$\data".
            if (string.IsNullOrWhiteSpace(localDiskPath) || (localDiskPath.Length < 3) || (localDiskPath[1] != ':'))
                return localDiskPath;
            return @"\\" + serverShortMachineName + @"\"
                + localDiskPath[0] + "$" + localDiskPath.Substring(2);
        }

        public static string LocalToNetworkShare(string localDiskPath, string serverShortMachineName)
        {
            // The drive is dropped, so the share name is taken to be the first folder. For example
            // "D:\tools\x" gives "\\S\tools\x". A bare root like "C:\" is returned unchanged.
            if (string.IsNullOrWhiteSpace(localDiskPath) || (localDiskPath.Length <= 3) || (localDiskPath[1] != ':'))
                return localDiskPath;
            return @"\\" + serverShortMachineName + @"\" + localDiskPath.Substring(3);
        }

        public static string NetworkToLocalPath(string networkDiskPath, string serverShortMachineName)
        {
            var prefix = @"\\" + serverShortMachineName + @"\";
            // The prefix match ignores case. Every '$' is turned into ':', including any inside
            // folder names. Paths from LocalToNetworkShare have no '$' and pass through unchanged.
            if (networkDiskPath.StartsWith(prefix, true, CultureInfo.InvariantCulture)
                && networkDiskPath.Contains('$') && networkDiskPath.Length > prefix.Length)
                return networkDiskPath.Substring(prefix.Length).Replace("$", ":");
            return networkDiskPath;
        }
    }
}
