/*
 * Adds extension methods to dates, time spans, strings, byte arrays, sequences, dictionaries,
 * exceptions, reflection types and several application enums. Most methods are stateless and
 * either wrap a framework call or hand the work to helper classes such as CommonParseUtil,
 * ExceptionUtil, SerializeUtil and Converters. Several build on each other: every ToCsv overload
 * ends in the selector form of ToCsvOpt, ToCsvWithLineBreaksOpt chains Chunkify and ToCsv, GZip
 * goes through ToBytes, and PropertiesAreEqual relies on GetUnderlyingType, IsSimpleType and
 * ContainsOpt. The only shared state is in static fields: the path date formats, a compiled
 * character regex, a Random that Shuffle locks on, and a list of labels. Methods ending in "Opt"
 * accept a null receiver and return a neutral value (false, 0, null, an empty list or string)
 * instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Text.RegularExpressions;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Common.Core.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
// ReSharper disable InconsistentNaming

namespace MiviNor.Common.Core {
	/// <summary>
	/// The static fields below are the only state, and every caller shares them across threads.
	/// </summary>
	public static class ExtensionMethods {
		// For this format, use of ToStringForPathName() followed by ToDateTimeFromPathName()
		// (i.e. a round trip) results in an identical DateTime value, except for kind, which
		// will be inherited from the current system's serialization (typically DateTimeKind.Local).
		private const string __dateTimeFormatForPathNoSeconds = "yyyy-MM-dd_HH-mm";
		/// <summary>
		/// The no-seconds format is 16 characters long and this one 19; ToDateTimeFromPathName
		/// tells them apart by input length alone.
		/// </summary>
		private const string __dateTimeFormatForPathWithSeconds = "yyyy-MM-dd_HH-mm-ss";

		#region System.DateTime extensions

		/// <summary>
		/// The "u" format appends a Z but does not convert the time, so a local or unspecified
		/// value is converted first; ToUniversalTime treats an unspecified value as local.
		/// </summary>
		public static string ToStringUnivSort(this DateTime dt) {
			if (dt.Kind != DateTimeKind.Utc) dt = dt.ToUniversalTime();
			return dt.ToString("u");
		}

		/// <summary>
		/// A null input gives null rather than an empty string, so callers can tell "no date" apart
		/// from a formatted one.
		/// </summary>
		public static string ToStringForSqlOpt(this DateTime? dt) {
			if (!dt.HasValue) return null;
			return ExtensionMethods.ToStringForSql(dt.Value);
		}

		/// <summary>
		/// Counts seconds from midnight UTC at the epoch; the result always has Kind Utc, and a
		/// negative value gives a time before the epoch.
		/// </summary>
		public static DateTime FromUnixTime(this long unixTime) {
			var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			return epoch.AddSeconds(unixTime);
		}

		public static long ToUnixTime(this DateTime date) {
			var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			// TotalSeconds keeps the fractional part and Convert.ToInt64 rounds it to the nearest
			// second instead of truncating. A local date is converted to UTC first; an unspecified
			// date is subtracted from the epoch without any conversion.
			if (date.Kind == DateTimeKind.Local) date = date.ToUniversalTime();
			// Convert.ToInt64 on a double rounds halves to even: 1.5 seconds past the epoch
			// becomes 2, and 2.5 seconds also becomes 2.
			return Convert.ToInt64((date - epoch).TotalSeconds);
		}

		/// <summary>
		/// ToStringForSql converts to specific string representation understood by SQL; note we do not use this
		/// string exclusively for SQL querying - it's what we use for all string serialization. Do not confuse
		/// with ToSortableString().
		/// </summary>
		public static string ToStringForSql(this DateTime dt) {
			// This uses the invariant culture's calendar and separators, so the text is the same
			// under every culture.
			return dt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Emits format 10:27 PM
		/// </summary>
		public static string ToAmPm(this DateTime t) {
			// The ':' in a custom format is the current culture's time separator and "tt" its
			// AM/PM designator, so the text changes with culture; a culture with empty designators
			// shows only the time.
			return t.ToString("hh:mm tt");
		}

		/// <summary>
		/// The greedy group takes up to length characters, then the lazy tail extends only until a
		/// word boundary, so a word is not cut. For "hello world" with length 3 the group takes
		/// "hel", the tail grows to "hello", and the boundary before the space ends the match. An
		/// empty string gives no match, and Value is then "".
		/// </summary>
		public static string ToSentenceLength(this string value, int length) {
			var regex = new Regex($@"^([\s\S]{{1,{length}}}).*?\b");
			return regex.Match(value).Value;
		}

		/// <summary>
		/// Pass the DateTime, get back a file/folder name honored string that represents the DateTime.
		/// </summary>
		public static string ToStringForPathName(this DateTime dt, bool includeSeconds = true) {
			// Neither format has ':' or '/', so the text holds only digits, '-' and '_', all
			// allowed in file names.
			if (!includeSeconds) return dt.ToString(__dateTimeFormatForPathNoSeconds);
			else return dt.ToString(__dateTimeFormatForPathWithSeconds);
		}

		/// <summary>
		/// Opposite to complement ToStringForPathName
		/// </summary>
		public static DateTime ToDateTimeFromPathName(this string s) {
			// Any length other than 16 is parsed with the seconds format, and ParseExact throws
			// FormatException when the text does not fit the chosen format exactly.
			if (s.Length != __dateTimeFormatForPathNoSeconds.Length) {
				return DateTime.ParseExact(s, __dateTimeFormatForPathWithSeconds, CultureInfo.InvariantCulture);
			}
			else {
				return DateTime.ParseExact(s, __dateTimeFormatForPathNoSeconds, CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// A UTC value is refused because daylight-saving state is judged in the local zone.
		/// </summary>
		public static string LocalTimeZoneAbbreviation(this DateTime dt) {
			if (dt.Kind == DateTimeKind.Utc) throw new ArgumentOutOfRangeException("DateTime was UTC but should be local");
			// Chooses between the local zone's standard and daylight names for this moment; these
			// are full names, not abbreviations.
			var timeZoneName = TimeZone.CurrentTimeZone.IsDaylightSavingTime(dt) ? TimeZone.CurrentTimeZone.DaylightName : TimeZone.CurrentTimeZone.StandardName;
			var abbreviation = "";
			// Takes the first letter of each space-separated word, so "Central European Standard
			// Time" gives "CEST"; empty words from repeated spaces are skipped by the length test.
			foreach (var word in timeZoneName.Split(' ')) {
				if (word.Length >= 1) abbreviation += word.Substring(0, 1);
			}
			return abbreviation;
		}

        /// <summary>
        /// The ':' is the culture's time separator while '.' is literal, so only the separators can
        /// change with culture; hours are 24-hour.
        /// </summary>
        public static string ToMillisTimeString(this DateTime dt) {
            // HH:mm:ss.fff
            return dt.ToString("HH:mm:ss.fff");
        }

		/// <summary>
		/// Long text (e.g. "6m 12s") is shown when within five minutes, short text above that (e.g. "11m").
		/// </summary>
		public static string ToStringAlt(this TimeSpan elapsed) {
			// remember if negative, but do the work on positive
			var neg = elapsed < TimeSpan.Zero;
			// Negating TimeSpan.MinValue throws OverflowException, since it has no positive
			// counterpart.
			if (neg) elapsed = -elapsed;
			// convert to neater string
			string s;
			// Each branch formats only the components that fit its range: 45 ms gives "045ms", and
			// TrimStart makes that "45ms" (zero gives just "ms"); 4 min 12 s gives "4m 12s"; 6 min
			// 12 s gives "6m"; 2 h 30 min gives "2h 30m"; 2 days 5 h gives "2d 5h". The branch
			// tests use totals, and the format specifiers print components, which match here
			// because each branch sits below the next unit.
			if (elapsed.TotalSeconds < 1.0) s = elapsed.ToString(@"fff\m\s").TrimStart('0');
			else if (elapsed.TotalMinutes < 1.0) s = elapsed.ToString(@"s\s");
			else if (elapsed.TotalMinutes < 5.0) s = elapsed.ToString(@"m\m\ s\s");
			else if (elapsed.TotalMinutes < 60.0) s = elapsed.ToString(@"m\m");
			else if (elapsed.TotalHours < 5.0) s = elapsed.ToString(@"h\h\ m\m");
			else if (elapsed.TotalHours < 24.0) s = elapsed.ToString(@"h\h");
			else if (elapsed.TotalDays < 3.0) s = elapsed.ToString(@"d\d\ h\h");
			else if (elapsed.TotalDays < 28.0) s = elapsed.ToString(@"d\d");
			else s = Math.Round(elapsed.TotalDays / 7.0, 0) + "w";
			// reapply neg and return
			return neg ? "-" + s : s;
		}

		/// <summary>
		/// Builds a new value from its parts, which drops milliseconds and sub-millisecond ticks
		/// and keeps Kind.
		/// </summary>
		public static DateTime TruncateToSeconds(this DateTime dt) {
			return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, dt.Kind);
		}

		/// <summary>
		/// Minutes, seconds and milliseconds are set to zero; Kind is kept.
		/// </summary>
		public static DateTime TruncateToHour(this DateTime dt) {
			return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, 0, 0, 0, dt.Kind);
		}

		/// <summary>
		/// Gives the same result as AlignToStartOfDay; StartOfWeek uses this one.
		/// </summary>
		public static DateTime MidnightOf(this DateTime dt) {
			return new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0, 0, dt.Kind);
		}

		// <remarks>
		// Adapted from: http://www.codeproject.com/Tips/562366/Calculating-Given-Week-Starting-and-Ending-Dates
		// </remarks>
		public static DateTime StartOfWeek(this DateTime dt, DayOfWeek? weekStartsOnDay = null, int weeksForwardOrBackward = 0) {
			// Without an explicit day, the current culture's first day of week is used, so results
			// differ between cultures.
			if (weekStartsOnDay == null) weekStartsOnDay = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
			// The added 7 keeps the dividend non-negative, since C# % keeps the sign. Wednesday
			// (3) with a Monday (1) start gives (7+3-1)%7 = 2 days back; Sunday (0) with a Monday
			// start gives 6.
			int diff = (7 + (int)dt.DayOfWeek - (int)weekStartsOnDay) % 7;
			// Offsets by whole weeks (negative goes back), then MidnightOf drops the time of day.
			return dt.AddDays(-1 * diff + (7 * weeksForwardOrBackward)).MidnightOf();
		}

		public static DateTime AlignToStartOfDay(this DateTime dateTime) {
			return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0, 0, dateTime.Kind);
		}

		#endregion // System.DateTime extensions

		#region System.String extensions

		/// <summary>
		/// Only a string of at least two characters that starts and ends with a single quote is
		/// changed, and no whitespace is trimmed. Doubled quotes inside collapse to one, so 'it''s'
		/// becomes it's; a lone ' comes back unchanged.
		/// </summary>
		public static string TrimSingleQuotes(this string s) {
			if (s == null || s.Length < 2 || s[0] != '\'' || s[s.Length - 1] != '\'') return s;
			return s.Substring(1, s.Length - 2).Replace("''", "'");
		}

		/// <summary>
		/// Whitespace is trimmed first, and only one layer of parentheses is taken off, so "((a))"
		/// gives "(a)". Because the length must exceed 2, "()" comes back as "()".
		/// </summary>
		public static string TrimParenthesis(this string s) {
			if (s == null) return s;
			s = s.Trim();
			if (s.Length <= 2 || s[0] != '(' || s[s.Length - 1] != ')') return s;
			return s.Substring(1, s.Length - 2).Trim();
		}

		/// <summary>
		/// Same rule as TrimSingleQuotes for double quotes: the outer pair goes and each inner ""
		/// collapses to ".
		/// </summary>
		public static string TrimDoubleQuotes(this string s) {
			if (s == null || s.Length < 2 || s[0] != '\"' || s[s.Length - 1] != '\"') return s;
			return s.Substring(1, s.Length - 2).Replace("\"\"", "\"");
		}

		/// <summary>
		/// Single quotes are taken off before double quotes, so '"x"' gives x, but "'x'" keeps its
		/// inner single quotes: the single-quote test fails on the leading double quote.
		/// </summary>
		public static string TrimQuotes(this string s) {
			if (s == null) return null;
			else return s.Trim().TrimSingleQuotes().TrimDoubleQuotes();
		}

		/// <summary>
		/// Unquote treats single and double quotes as equivalent; if there are other escape sequences, then
		/// you should NOT use this method.
		/// </summary>
		public static string Unquote(this string s) {
			// Same as TrimQuotes, so at most one single-quoted layer and then one double-quoted
			// layer are removed.
			return s.TrimQuotes();
		}

		public static bool IsNullOrEmpty(this string s) {
			return string.IsNullOrEmpty(s);
		}

		public static bool IsCompatibleUnitsSystem(this Units inputUnits, Units desiredUnits) {
			return Converters.IsCompatibleUnitsSystem(inputUnits, desiredUnits);
		}

		public static bool IsNull<T>(this T value) where T : class {
			return value == null;
		}

		/// <summary>
		/// Returns the exception without throwing it, so the caller must throw it. The parameter
		/// name is the type's name, e.g. 5.ArgumentOutOfRange("bad") carries ParamName "Int32".
		/// </summary>
		public static ArgumentOutOfRangeException ArgumentOutOfRange<T>(this T value, string message) {
			return new ArgumentOutOfRangeException(typeof(T).Name, value, message);
		}

		public static bool IsNullOrWhitespace(this string s) {
			return string.IsNullOrWhiteSpace(s);
		}

		public static bool IsNullOrEmptyOrWhiteSpace(this string s) {
			return s.IsNullOrEmpty() || s.IsNullOrWhitespace();
		}

		public static bool IsNotNullOrWhiteSpace(this string s) {
			return !string.IsNullOrWhiteSpace(s);
		}

		public static bool IsValidEmail(this string s) {
			return MiviNor.Common.Helpers.ValidationsHandler.IsValidEmail(s);
		}

		/// <summary>
		/// If numberOfChars is at least the length, the whole string comes back: "abcdef" with 2
		/// gives "ef", and with 10 gives "abcdef".
		/// </summary>
		public static string GetLast(this string source, int numberOfChars) {
			return numberOfChars >= source.Length
				? source
				: source.Substring(source.Length - numberOfChars);
		}

		/// <summary>
		/// Uses the current culture for numbers and dates in the placeholders, and throws
		/// FormatException if the placeholders do not match args.
		/// </summary>
		public static string Format(this string s, params object[] args) {
			return string.Format(s, args);
		}

		/// <summary>
		/// Strings may contain the following problematic characters:
		///   ()[].`'- \/;:.|!#$%^&amp;*+=~{}"&lt;&gt;?
		/// This will return a different string with all such characters replaced: spaces by underscores,
		/// all others by their character codes.
		/// </summary>
		private static readonly Regex _simpleStringRegex = new Regex(@"([^A-Za-z0-9_])");
		/// <summary>
		/// A space becomes "_" and any other matched character its decimal UTF-16 code, so "a.b c"
		/// gives "a46b_c". The output cannot always be mapped back: "a.b" and "a46b" both give
		/// "a46b", and non-ASCII letters are replaced by codes too.
		/// </summary>
		public static string ConvertToSimpleString(this string s) {
			return _simpleStringRegex.Replace(s,
				match => (match.Value == " " ? "_" : Convert.ToInt32(match.Value[0]).ToString()));
		}

		public static string FormatExt(this string s, params object[] args) {
			return string.Format(s, args);
		}

		/// <summary>
		/// Null gives 0; a whitespace-only string gives 0 only while treatWhiteSpaceAsZero is set,
		/// otherwise "  " gives 2.
		/// </summary>
		public static int LengthOpt(this string s, bool treatWhiteSpaceAsZero = true) {
			if (s == null) return 0;
			else if (treatWhiteSpaceAsZero && s.IsNullOrEmptyOrWhiteSpace()) return 0;
			else return s.Length;
		}

		public static T ToEnum<T>(
				this string enumString,
				string argNameForThrow = null,
				T defaultIfEmptyOrNull = default(T),
				bool enumValueMustBeDefined = false,
				bool throwIfNullOrEmpty = false)
					where T : struct, IComparable {
			// The parser decides how defaults, defined values and empty input are handled; this
			// wrapper only changes what happens on an exception.
			try {
				return CommonParseUtil.EnumFromString(
					enumString,
					argNameForThrow,
					defaultIfEmptyOrNull,
					enumValueMustBeDefined,
					throwIfNullOrEmpty);
			}
			catch (Exception) {
				// Any exception from the parser, whatever its cause, is swallowed and the default
				// returned unless enumValueMustBeDefined is true. So an exception asked for by
				// throwIfNullOrEmpty reaches the caller only when that flag is also set.
				if (!enumValueMustBeDefined) return defaultIfEmptyOrNull;
				else throw;
			}
		}

		public static T? ToEnumNullable<T>(
				this string enumString,
				string argNameForThrow = null,
				bool enumValueMustBeDefined = false)
					where T : struct, IComparable {
			return CommonParseUtil.NullableEnumFromString<T>(
				enumString,
				argNameForThrow,
				enumValueMustBeDefined);
		}

		public static List<T> ToEnumListOpt<T>(
				this string enumListString,
				string argNameForThrow = null,
				bool enumValueMustBeDefined = false)
					where T : struct, IComparable {
			return CommonParseUtil.EnumListFromStringOpt<T>(
				enumListString,
				argNameForThrow,
				enumValueMustBeDefined);
		}

		public static List<T> TryGetEnumList<T>(this string enumListString) where T : struct, IComparable {
			// On a failed parse a new empty list comes back instead of a partial one.
			if (CommonParseUtil.TryGetEnumsFromStringCsv<T>(enumListString, out var enumList)) {
				return enumList;
			}
			return new List<T>();
		}

		public static bool ContainsIgnoreCaseOpt(this string source, string value) {
			// A null source gives false; an empty value is found at index 0 and gives true.
			return source != null && source.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		public static bool StartsWithIgnoreCaseOpt(this string source, string value) {
			// IndexOf == 0 means a prefix match, but on a miss the whole string is searched; an
			// empty value gives true.
			return source != null && source.IndexOf(value, StringComparison.OrdinalIgnoreCase) == 0;
		}

		public static bool EndsWithIgnoreCaseOpt(this string source, string value) {
			return source != null && source.EndsWith(value, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Compares either null value to anything, since objects never equal null, only the exact same
		/// objects if equal: http://msdn.microsoft.com/en-us/library/system.object.equals.aspx
		/// </summary>
		public static bool EqualsIgnoreCaseOpt(this string source, string value) {
			// Two non-null strings compare ordinally ignoring case. Otherwise reference equality
			// decides, so null equals null, but null does not equal "".
			if (source != null && value != null) return source.Equals(value, StringComparison.OrdinalIgnoreCase);
			return source == value;
		}

		public static int IndexOfIgnoreCaseOpt(this string source, string value, int startIndex = 0) {
			// A null source gives -1, the same as not found; startIndex must still lie within the
			// source.
			if (source != null) return source.IndexOf(value, startIndex, StringComparison.OrdinalIgnoreCase);
			else return -1;
		}

		// http://stackoverflow.com/a/22912036/471745
		public static string ReplaceIgnoreCase(this string str, string source, string target) {
			var xComp = StringComparison.OrdinalIgnoreCase;
			target = target ?? "";
			// A null target has already become "", which deletes each match. Because the equality
			// test ignores case, a call that would only change case (source "abc", target "ABC")
			// returns the string unchanged.
			if (String.IsNullOrEmpty(str) || String.IsNullOrEmpty(source) || source.Equals(target, xComp)) {
				return str;
			}
			int index = 0;
			// Each pass searches from the current index, and a match may start anywhere at or
			// after it, since all comparisons ignore case.
			while ((index = str.IndexOf(source, index, xComp)) != -1) {
				str = str
					.Remove(index, source.Length)
					.Insert(index, target);
				// Skipping past the inserted text keeps a target that contains the source from
				// being matched again: replacing "a" with "aa" in "aXa" gives "aaXaa".
				index += target.Length;
			}
			return str;
		}

		/// <summary>
		/// A null string gives "" by default, or null when returnEmptyWhenNull is false.
		/// </summary>
		public static string LeftSafe(this string s, int chars, bool includeDotsOnTruncate = false, bool returnEmptyWhenNull = true) {
			if (s == null) {
				if (!returnEmptyWhenNull) return null;
				else return "";
			}
			var realchars = Math.Min(chars, s.Length);
			// Dots are added only when text was cut off and count beyond chars: "abcdef" with 3
			// and dots gives "abc...", six characters.
			return s.Substring(0, realchars) + (includeDotsOnTruncate && realchars != s.Length ? "..." : "");
		}

		public static string RightSafe(this string s, int chars, bool returnEmptyWhenNull = true) {
			if (s == null) {
				if (!returnEmptyWhenNull) return null;
				else return "";
			}
			// The Max keeps the start at zero when chars is larger than the string, so "abc" with
			// 5 gives "abc".
			var from = Math.Max(0, s.Length - chars);
			return s.Substring(from);
		}

		public static byte[] FromBase64(this string s) {
			return Convert.FromBase64String(s);
		}

		public static byte[] GZip(this string stringData, Encoding encoding = null) {
			// Bytes are UTF-8 by default and carry no byte-order mark, since ToBytes is called
			// without includeBom.
			return SerializeUtil.CompressGzip(new MemoryStream(stringData.ToBytes(encoding ?? Encoding.UTF8)), true).ToArray();
		}

		public static string UnGZipIfNeeded(this byte[] bytes, Encoding encoding) {
			// A null encoding falls back to UTF-8, the same default GZip uses.
			return DeserializeUtil.ConvertPossiblyCompressedBytesToString(bytes, encoding ?? Encoding.UTF8);
		}

		public static byte[] ToBytesNoEncoding(this string s) {
			// Copies the raw UTF-16 code units in memory order, two bytes per char, so "AB" gives
			// 4 bytes and no encoding is applied.
			byte[] bytes = new byte[s.Length * sizeof(char)];
			Buffer.BlockCopy(s.ToCharArray(), 0, bytes, 0, bytes.Length);
			return bytes;
		}

		public static string ToStringNoEncoding(this byte[] bytes) {
			// The byte count must be even: with an odd count BlockCopy is asked for more bytes
			// than the char buffer holds and throws ArgumentException.
			char[] chars = new char[bytes.Length / sizeof(char)];
			Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
			return new string(chars);
		}

		public static string ToBase64(this byte[] bytes) {
			return Convert.ToBase64String(bytes);
		}

		#endregion // System.String extensions

		#region Ex

		/// <summary>
		/// Gets a value from the "dictionary" with the specified key. If the key, or its value is abscent,
		/// returns the value given in defaultValue.
		/// </summary>
		/// <typeparam name="TKey">Type of the dictionary key.</typeparam>
		/// <typeparam name="TValue">Type of the dictionary value.</typeparam>
		/// <param name="dictionary">The dictionary to work with.</param>
		/// <param name="key">The key to look up in the dictionary.</param>
		/// <param name="defaultValue">The default value to return, if either key or key's value was not
		/// found in dictionary.</param>
		/// <returns>The dictionary value.</returns>
		// http://stackoverflow.com/a/732689/471745
			public static TValue GetValueOrDefault<TKey, TValue>(
			this IDictionary<TKey, TValue> dictionary,
			TKey key,
			TValue defaultValue = default(TValue)) {
				TValue result;
				// Only a missing key falls back to defaultValue; a key stored with a null value
				// yields that null.
				return dictionary.TryGetValue(key, out result) ? result : defaultValue;
			}

		/// <summary>
		/// Same as the IDictionary overload; a Dictionary receiver binds here instead of being
		/// ambiguous with the framework's IReadOnlyDictionary GetValueOrDefault.
		/// </summary>
		public static TValue GetValueOrDefault<TKey, TValue>(
			this Dictionary<TKey, TValue> dictionary,
			TKey key,
			TValue defaultValue = default(TValue)) {
			TValue result;
			return dictionary.TryGetValue(key, out result) ? result : defaultValue;
		}

		public static TValue GetValueOrDefault<TKey, TValue>(
				this IDictionary<TKey, TValue> dictionary,
				TKey key,
				Func<TValue> defaultValueProvider) {
			TValue result;
			// The provider runs only on a miss, so an expensive default is built only when needed.
			return dictionary.TryGetValue(key, out result) ? result : defaultValueProvider();
		}

		public static string ExpandedMessage(this Exception exception, bool includeStackTrace = false,
			bool? useFullExceptionName = false) {
			// Forwards to ExceptionUtil, which builds the message text.
			return ExceptionUtil.ExpandedMessage(exception, includeStackTrace, useFullExceptionName);
		}

		public static HttpStatusCode? ExtractExceptionWebResponseStatusCode(this Exception exception) {
			return ExceptionUtil.ExtractExceptionWebResponseStatusCode(exception);
		}

		/// <summary>
		/// Returns what ExceptionUtil finds in the exception; how inner exceptions are searched is
		/// decided there.
		/// </summary>
		public static T ExtractExceptionOfType<T>(this Exception exception) where T : Exception {
			return ExceptionUtil.ExtractException<T>(exception);
		}

		public static T ExtractExceptionOfType<T>(this Exception exception, Predicate<T> predicate) where T : Exception {
			return ExceptionUtil.ExtractException(exception, predicate);
		}

		public static List<T> ExtractExceptionsOfType<T>(this Exception exception, Predicate<T> predicate) where T : Exception {
			return ExceptionUtil.ExtractExceptions(exception, predicate);
		}

		public static string BlockIndent(this string paragraph, int indentSpaces, int offsetSpaces = 0, bool skipInitialLineIfEmpty = true) {
			// Tabs become four spaces and carriage returns are dropped before splitting, so both
			// line-ending styles give the same lines.
			var lines = paragraph.Replace("\t", "    ").Replace("\r", "").Split('\n').ToList();
			if (lines.Any() && skipInitialLineIfEmpty && string.IsNullOrWhiteSpace(lines.First())) lines.RemoveAt(0);
			// The smallest leading whitespace over non-blank lines is the common margin; blank
			// lines are left out so they cannot force it to zero. If every line is blank, Min
			// yields null and the margin is 0.
			var trimSpaces = lines.Where(l => !String.IsNullOrWhiteSpace(l)).Select(l => (int?)l.TakeWhile(char.IsWhiteSpace).Count()).Min() ?? 0;
			var newIndent = new String(' ', Math.Max((indentSpaces + offsetSpaces), 0));
			// For lines "    a" and "      b" the margin is 4, so indent 2 gives "  a" and "
			// b". Blank lines become empty, lines are joined with Environment.NewLine, and a
			// negative indent plus offset is clamped to 0.
			return String.Join(Environment.NewLine, lines.Select(l => String.IsNullOrWhiteSpace(l) ? "" : newIndent + l.Substring(trimSpaces)));
		}

		public static string Windowsify(this string s) {
			// Removing every CR first keeps existing CRLF pairs from doubling: "a\r\nb\nc" gives
			// "a\r\nb\r\nc". A lone CR disappears.
			return s.Replace("\r", "").Replace("\n", "\r\n");
		}

		public static string Htmlify(this string s, bool encode = true) {
			// Encoding runs before the replacements, so the inserted &nbsp; and <br/> are not
			// escaped again.
			return (encode ? WebUtility.HtmlEncode(s) : s).Replace("\t", "&nbsp;&nbsp;&nbsp;&nbsp;").Replace("\r", "").Replace("\n", "<br/>");
		}

		public static string RegexReplace(this string input, string pattern, string replacement, RegexOptions options = RegexOptions.None) {
			return System.Text.RegularExpressions.Regex.Replace(input, pattern, replacement, options);
		}

		public static bool RegexIsMatch(this string input, string pattern, RegexOptions options = RegexOptions.None) {
			return System.Text.RegularExpressions.Regex.IsMatch(input, pattern, options);
		}

		public static string RegexFirstMatchText(this string input, string pattern, RegexOptions options = RegexOptions.None) {
			// The pattern is wrapped in a group only when it has no '(' at all. "(?:a)b" or an
			// escaped \( therefore stays unwrapped, has no group 1, and yields null.
			if (!pattern.Contains('(')) pattern = "(" + pattern + ")";
			var m = System.Text.RegularExpressions.Regex.Match(input, pattern, options);
			if (!m.Success || m.Groups.Count < 2) return null;
			return m.Groups[1].Value;
		}

		public static string GetFileExtensionElseNull(this string path) {
			// Returns the text after the last dot: "a.b.txt" gives "txt", and "name." gives "" and
			// so null. A string without a dot, or null, also gives null.
			return path?.Contains(".") != true ? null : path.Split('.').LastOrDefault().NullIfEmpty();
		}

		/// <summary>
		/// It is expected that the replaceInvalidsWith parameter will be "_" in most cases here, but that
		/// one can also pass null/blank there to remove invalid characters, or pass a leading folder to
		/// make them more organized. But for something unopinionated that's as normal as cutting invalid
		/// characters, just use Path.GetInvalidFileNameChars() directly.
		/// </summary>
		public static string CleanPath(this string path, string replaceInvalidsWithOpt = "_") {
			// Splitting on each invalid file-name character and joining with the replacement puts
			// one replacement per character: "a<>b" gives "a__b". Path separators are among these
			// characters, so "x/y" becomes "x_y".
			return string.Join(replaceInvalidsWithOpt ?? "", path.Split(System.IO.Path.GetInvalidFileNameChars()));
		}

		public static string FirstMatchText(this Regex pattern, string input) {
			var m = pattern.Match(input);
			// Unlike RegexFirstMatchText the pattern is not wrapped, so it must contain its own
			// capturing group or null is returned.
			if (!m.Success || m.Groups.Count < 2) return null;
			return m.Groups[1].Value;
		}

		public static string CompressWhitespace(this string s, bool removeCompletely = false) {
			// Each whitespace run, line breaks included, becomes a single space, and the ends are
			// trimmed; with removeCompletely every whitespace character is removed.
			return removeCompletely ? s.RemoveWhitespace() : Regex.Replace(s, @"\s+", " ").Trim();
		}

		public static string RemoveWhitespace(this string s) {
			return Regex.Replace(s, @"\s+", "");
		}

		public static TDestination CopyPropertiesTo<TSource, TDestination>(this TSource source, TDestination destination) {
			// Properties come from the compile-time types, not from the runtime types of the
			// objects passed in.
			var sourceProps = GetPublicProperties(typeof(TSource))
					.Where(prop => prop.CanRead).ToList();
			var destProps = GetPublicProperties(typeof(TDestination))
					.Where(prop => prop.CanWrite).ToList();

			foreach (var sourceProperty in sourceProps) {
				// Properties match by name alone. SingleOrDefault throws InvalidOperationException
				// if two writable destination properties share a name, and SetValue throws if the
				// types are not assignable.
				var destProperty = destProps
						.SingleOrDefault(property => property.Name == sourceProperty.Name);

				if (destProperty != null) {
					destProperty.SetValue(destination,
						sourceProperty.GetValue(source, null), null);
				}
			}

			// Returning the same destination lets calls be chained.
			return destination;
		}

		public static PropertyInfo[] GetPublicProperties(this Type type) {
			// For an interface, GetProperties returns only the properties it declares itself, so
			// the base interfaces are walked breadth-first to collect the inherited ones.
			if (ReflectionHelper.IsInterface(type)) {
				var propertyInfos = new List<PropertyInfo>();

				var considered = new List<Type>();
				var queue = new Queue<Type>();
				considered.Add(type);
				queue.Enqueue(type);
				while (queue.Count > 0) {
					var subType = queue.Dequeue();
					foreach (var subInterface in subType.GetInterfaces()) {
						// The considered list makes an interface reached along two paths (a
						// diamond) be visited only once.
						if (considered.Contains(subInterface)) continue;
						considered.Add(subInterface);
						queue.Enqueue(subInterface);
					}

					var typeProperties = subType.GetProperties(
							BindingFlags.FlattenHierarchy | BindingFlags.Public | BindingFlags.Instance);

					var newPropertyInfos = typeProperties
							.Where(x => !propertyInfos.Contains(x));

					// Each later interface's properties go in front, so properties of interfaces
					// found later in the walk come first in the result.
					propertyInfos.InsertRange(0, newPropertyInfos);
				}

				return propertyInfos.ToArray();
			}

			// For classes and structs, public instance properties of base types are already
			// included.
			return type.GetProperties(BindingFlags.FlattenHierarchy | BindingFlags.Public | BindingFlags.Instance);
		}

		/// <summary>
		/// Returns if any of the properties in the given list do not have the equal value. You can use
		/// the ignoreList parameter if there are any properties of the objects you do not want to compare.
		/// By default, all of the fields will be evaluated.
		/// </summary>
		/// <param name="ignoreList"> List of properties you want to ignore in the comparison
		/// <param name="stringComparison"> The comparison type used. Default CurrentCulture as String equality check is case sensitive
		/// <returns> Whether or not all of the specified properties are equal
		public static bool PropertiesAreEqual<T>(this T self, T to, List<string> ignoreList = null,
			BindingFlags bindingFlags = BindingFlags.Public | BindingFlags.Instance, StringComparison stringComparison = StringComparison.CurrentCulture)
			where T : class {
			// get properties we're interested in, evaluate them against the ignore criteria, and see
			// whether they're all equal; if either object is null, we just want instance-equal
			if (self != null && to != null)
				return !typeof(T)
					.GetProperties(bindingFlags)
					.Where(pi => !ignoreList.ContainsOpt(pi.Name) && pi.GetUnderlyingType().IsSimpleType() && pi.GetIndexParameters().Length == 0)
					.Select(pi => new { pi, selfValue = pi.GetValue(self) })
					.Select(a => new { a.pi, a.selfValue, toValue = a.pi.GetValue(to) })
					.Where(a => a.selfValue != a.toValue && (a.selfValue == null
						|| (a.pi.PropertyType == typeof(string) ? !(a.selfValue as string).Equals(a.toValue as string, stringComparison) : !a.selfValue.Equals(a.toValue))))
					.Select(a => a.selfValue)
					.Any();
			// Reached only when at least one side is null: both null gives true, one null gives
			// false. Above, only simple-typed, non-indexed properties outside ignoreList are
			// compared, strings with stringComparison and other values with Equals on the boxed
			// value.
			return self == to;
		}

		/// <summary>
		/// These types count as simple in IsSimpleType even when none of its other tests apply.
		/// </summary>
		private static readonly Type[] __comparableTypes = new[] {
			typeof(String),
			typeof(Decimal),
			typeof(DateTime),
			typeof(DateTimeOffset),
			typeof(TimeSpan),
			typeof(Guid)
		};

		/// <summary>
		/// Value types (enums, structs and Nullable&lt;T&gt; included), primitives, the listed
		/// types, and any type with a TypeCode other than Object, such as string, count as simple.
		/// Classes, arrays and interfaces do not, so PropertiesAreEqual skips such properties.
		/// </summary>
		public static bool IsSimpleType(this Type type) {
			return type.IsValueType || type.IsPrimitive
				|| __comparableTypes.Contains(type) || Convert.GetTypeCode(type) != TypeCode.Object;
		}

		public static Type GetUnderlyingType(this MemberInfo member) {
			switch (member.MemberType) {
				case MemberTypes.Event: return ((EventInfo)member).EventHandlerType;
				case MemberTypes.Field: return ((FieldInfo)member).FieldType;
				case MemberTypes.Method: return ((MethodInfo)member).ReturnType;
				case MemberTypes.Property: return ((PropertyInfo)member).PropertyType;
				// Constructors, nested types and other member kinds have no single value type, so
				// they are refused.
				default: throw new ArgumentException("Input MemberInfo must be if type EventInfo, FieldInfo, MethodInfo, or PropertyInfo");
			}
		}

		public static HashSet<T> ToHashSet<T>(this IEnumerable<T> source, IEqualityComparer<T> comparer = null) {
			// A null comparer makes the set use the default equality comparer.
			return new HashSet<T>(source, comparer);
		}

		public static HashSet<T> ToHashSetOpt<T>(this IEnumerable<T> values, bool nullifyAlsoIfEmpty = true) {
			// Null gives null, and so does an empty sequence unless nullifyAlsoIfEmpty is false,
			// in which case it gives an empty set.
			return (values != null && (!nullifyAlsoIfEmpty || values.Any()))
				? ToHashSet<T>(values) : null;
		}

		/// <summary>
		/// One shared generator for callers that pass none; Shuffle locks on it before use.
		/// </summary>
		private static readonly Random __randomNotThreadSafe = new Random();
		public static List<T> Shuffle<T>(this IEnumerable<T> values, Random randomOpt = null) {
			// The shuffle works on a copy, so the source is never reordered.
			var valueslist = values.ToList();
			var rng = randomOpt ?? __randomNotThreadSafe;
			// Locking on the generator lets only one thread at a time draw from it, whether the
			// shared one or a caller's.
			lock (rng) {
				for (int n = valueslist.Count - 1; n > 0; n--) {
					// Fisher–Yates: slot n swaps with a random slot k between 0 and n, so each
					// permutation is equally likely given uniform draws.
					int k = rng.Next(n + 1);
					var value = valueslist[k];
					valueslist[k] = valueslist[n];
					valueslist[n] = value;
				}
			}
			return valueslist;
		}

		public static List<string> SplitCsv(
				this string csvList,
				bool nullOrWhitespaceInputReturnsNull = false, // returns empty list by default
				bool unsingleQuote = true) {
			if (unsingleQuote) {
				// Single quotes around the whole list are removed first, as CommonParseUtil
				// defines.
				csvList = CommonParseUtil.UnSingleQuote(csvList);
			}
			if (String.IsNullOrWhiteSpace(csvList)) {
				// Whitespace-only input gives an empty list unless null is requested.
				return nullOrWhitespaceInputReturnsNull ? null : new List<string>();
			}
			// a trailing comma is trimmed first, so no empty entry is added for it
			return csvList
				.TrimEnd(',').Split(',')
				.AsEnumerable()
				.Select(s => s.Trim())
				.ToList();
		}

		public static List<T> SplitCsv<T>(
				this string csvList,
				bool nullOrWhitespaceInputReturnsNull = false, // returns empty list by default
				bool unsingleQuote = true) where T : struct, IComparable {
			if (unsingleQuote) {
				csvList = CommonParseUtil.UnSingleQuote(csvList);
			}
			if (String.IsNullOrWhiteSpace(csvList)) {
				return nullOrWhitespaceInputReturnsNull ? null : new List<T>();
			}
			List<T> result;
			// Unlike the string overload, this one neither strips a trailing comma nor trims
			// entries, so "1,2," has an empty last entry.
			if (ReflectionHelper.IsEnum(typeof(T))) {
				// Enum entries are parsed with default(T) as the fallback and no throw flags.
				result = csvList.Split(',')
					.Select(s => CommonParseUtil.EnumFromString<T>(s, nameof(csvList), default(T), false, false))
					.ToList();
			}
			else {
				// Conversion uses the invariant culture, so "1.5" parses the same everywhere. An
				// entry that does not convert, such as an empty one, throws FormatException.
				result = csvList.Split(',')
					.Select(s => (T)Convert.ChangeType(s, typeof(T), CultureInfo.InvariantCulture))
					.ToList();
			}
			return result;
		}

		/// <summary>
		/// Null stays null. "   " gives null by default, or "" when returnNullIfEmptyAfterTrim is
		/// false.
		/// </summary>
		public static string TrimOpt(this string s, bool returnNullIfEmptyAfterTrim = true) {
			if (s == null) return null;
			s = s.Trim();
			return (returnNullIfEmptyAfterTrim && s.IsNullOrEmpty()) ? null : s;
		}

		public static string ToStringOpt<T>(this T? value, string ifNullReturn = "") where T : struct {
			// Null gives ifNullReturn, "" unless set; a value is formatted with its own ToString
			// and the current culture.
			return value.HasValue ? value.Value.ToString() : ifNullReturn;
		}

		public static string ToStringInvariantOpt(this decimal? d) {
			return d.HasValue ? d.Value.ToStringInvariant() : null;
		}

		/// <summary>
		/// A string has no culture-dependent form, so it is returned as is.
		/// </summary>
		public static string ToStringInvariant(this string s) {
			return s;
		}

		/// <summary>
		/// The invariant culture always uses '.' and no grouping, and decimal keeps its scale, so
		/// 1.50m gives "1.50"; ToStringTrimmed drops those zeros.
		/// </summary>
		public static string ToStringInvariant(this decimal d) {
			return d.ToString(CultureInfo.InvariantCulture);
		}

		public static string ToStringInvariantOpt(this long? l) {
			return l.HasValue ? l.Value.ToStringInvariant() : null;
		}

		public static string ToStringInvariant(this long l) {
			return l.ToString(CultureInfo.InvariantCulture);
		}

		public static string ToStringInvariantOpt(this int? i) {
			return i.HasValue ? i.Value.ToStringInvariant() : null;
		}

		public static string ToStringInvariant(this int i) {
			return i.ToString(CultureInfo.InvariantCulture);
		}

		public static string ToStringInvariantOpt(this short? i) {
			return i.HasValue ? i.Value.ToStringInvariant() : null;
		}

		public static string ToStringInvariant(this short i) {
			return i.ToString(CultureInfo.InvariantCulture);
		}

		public static string ToCsv<T>(this IEnumerable<T> values, string joinSeparator = ",") {
			// A null sequence throws here, while an empty one gives "".
			return values.ToCsvOpt(null, ReturnNullCsv.ThrowIfNull, joinSeparator);
		}

		public static string ToCsv<T>(this IEnumerable<T> values, Func<T, string> selector, string joinSeparator = ",") {
			return values.ToCsvOpt(selector, ReturnNullCsv.ThrowIfNull, joinSeparator);
		}

		public static string ToCsvOpt<T>(this IEnumerable<T> values,
				ReturnNullCsv returnNullCsv = ReturnNullCsv.Never, string joinSeparator = ",") {
			// With the default Never, null and empty both give "".
			return values.ToCsvOpt(null, returnNullCsv, joinSeparator);
		}

		public static string ToCsvOpt<T>(this IEnumerable<T> values, Func<T, string> selector,
				ReturnNullCsv returnNullCsv = ReturnNullCsv.Never, string joinSeparator = ",") {
			switch (returnNullCsv) {
				// Never: null or empty gives "". WhenNull: only null gives null, and an empty
				// sequence goes on to give "". WhenNullOrEmpty: both give null. ThrowIfNull: null
				// throws and empty gives "".
				case ReturnNullCsv.Never: if (!values.AnyOpt()) return string.Empty; break;
				case ReturnNullCsv.WhenNull: if (values == null) return null; break;
				case ReturnNullCsv.WhenNullOrEmpty: if (!values.AnyOpt()) return null; break;
				case ReturnNullCsv.ThrowIfNull:
					if (values == null) throw new ArgumentOutOfRangeException(
						"ToCsvOpt was passed a null value with ReturnNullCsv = ThrowIfNull.");
					break;
				default: throw new ArgumentOutOfRangeException(nameof(returnNullCsv), returnNullCsv, "Out of range.");
			}
			if (selector == null) {
				// With no selector, short, int and long go through Int64 and invariant text, while
				// decimal, float and double are formatted invariantly. Every other type, nullable
				// numbers included, falls to ToString.
				if (typeof(T) == typeof(short) || typeof(T) == typeof(int) || typeof(T) == typeof(long)) {
					selector = v => Convert.ToInt64(v).ToStringInvariant();
				}
				else if (typeof(T) == typeof(decimal)) {
					selector = v => Convert.ToDecimal(v).ToStringInvariant();
				}
				else if (typeof(T) == typeof(float) || typeof(T) == typeof(double)) {
					selector = v => Convert.ToDouble(v).ToString(CultureInfo.InvariantCulture);
				}
				else {
					// Culture-sensitive types such as DateTime use the current culture here, and a
					// null element throws NullReferenceException.
					selector = v => v.ToString();
				}
			}
			// string.Join enumerates the sequence once, calling the selector for each element.
			return string.Join(joinSeparator, values.Select(v => selector(v)));
		}

		public static string AddLineBreaks(this string text, int maxLineLength, string indent = "\t") {
			// https://stackoverflow.com/a/21957937
			// removes whitespace preceding any newline chars
			text = Regex.Replace(text, @"\s+\n", "\n", RegexOptions.Multiline);
			// adds line break after groups of maxCount
			return Regex.Replace(
				text,
				$@"(\n)|([^\n]{{0,{maxLineLength}}}(?!\S)[^\S\n]?)",
				m => m.Value + (m.Value.Length > 1 && Char.IsWhiteSpace(m.Value[m.Value.Length - 1])
					? "\n" + indent
					: "")
				);
		}

		public static string ToCsvWithLineBreaksOpt<T>(this IEnumerable<T> values, Func<T, string> selector = null, int valuesPerLine = 7,
				ReturnNullCsv returnNullCsv = ReturnNullCsv.Never, string joinSeparator = ",", string lineSeparator = "\n") {
			// Only ThrowIfNull rejects null up front. With the default Never, a null input reaches
			// Chunkify, whose check throws ArgumentNullException when the chunks are enumerated.
			if (values == null && returnNullCsv == ReturnNullCsv.ThrowIfNull) throw new ArgumentNullException(nameof(values));
			if (((values == null && returnNullCsv == ReturnNullCsv.WhenNull)
					|| (!values.AnyOpt() && returnNullCsv == ReturnNullCsv.WhenNullOrEmpty))) return null;
			// Chunks are arrays of at most valuesPerLine values, the last one shorter.
			var valuesChunked = values.Chunkify(valuesPerLine);
			// Values inside a chunk are joined with joinSeparator and chunks with joinSeparator
			// plus lineSeparator, so 1 to 9 with 7 per line give "1,2,3,4,5,6,7,\n8,9". An empty
			// input gives "".
			var csvsChunked = valuesChunked.ToCsv(vm => vm.ToCsv(selector, joinSeparator), joinSeparator + lineSeparator);
			return csvsChunked;
		}

		public static bool AnyOpt<T>(this IEnumerable<T> values, Func<T, bool> predicateOpt = null) {
			// Null counts as empty, so this gives false instead of throwing.
			if (values == null) return false;
			return predicateOpt == null ? values.Any() : values.Any(predicateOpt);
		}

		public static bool AllOpt<T>(this IEnumerable<T> values, Func<T, bool> predicate, bool emptyReturnsTrue = true) {
			// When emptyReturnsTrue is set, an empty sequence gives true. When it is cleared, the
			// final test needs at least one element, so empty gives false.
			return (values != null) && values.All(predicate) && (emptyReturnsTrue || values.Any());
		}

		public static int DistinctCount<T, TResult>(this IEnumerable<T> values, Func<T, TResult> selectorOpt = null) {
			// With a selector the count is of distinct projected keys, using the Distinct overload
			// below.
			if (selectorOpt == null) return values.Distinct().Count();
			else return values.Distinct(selectorOpt).Count();
		}

		public static IEnumerable<TResult> Distinct<T, TResult>(this IEnumerable<T> values, Func<T, TResult> selector) {
			// Returns the distinct projected keys, not the source elements, compared with the
			// default equality of TResult.
			return values.Select(v => selector(v)).Distinct();
		}

		public static IEnumerable<TSource> DistinctBy<TSource>(
			this IEnumerable<TSource> source,
			params Func<TSource, object>[] keySelectors) {
			// One set of seen keys per selector, held for the whole enumeration.
			var seenKeysTable =
				keySelectors.ToDictionary(x => x, x => new HashSet<object>());
			foreach (var element in source) {
				bool areAllSeen = true;
				foreach (var entry in seenKeysTable) {
					// An element is kept only if every key is new, and the && stops calling Add
					// after the first seen key, so later keys of a dropped element are not
					// recorded. With selectors A and B, (1,1) is kept and (1,2) dropped, which
					// leaves B=2 unseen, so (2,2) is kept.
					areAllSeen = areAllSeen && entry.Value.Add(entry.Key(element));
				}
				if (areAllSeen)
					yield return element;
			}
		}

		public static Dictionary<k, v> ToDictionary<k, v>(this IDictionary source) {
			var dict = new Dictionary<k, v>();
			var e = source.GetEnumerator();
			while (e.MoveNext()) {
				// Each key and value is cast; a wrong type throws InvalidCastException, and the
				// indexer lets a later key replace an equal earlier one.
				dict[(k)e.Key] = (v)e.Value;
			}
			return dict;
		}

		public static bool ContainsOpt<T>(this IEnumerable<T> values, T value) {
			// Null gives false; otherwise the sequence's Contains with default equality is used.
			return values == null ? false : values.Contains(value);
		}

		// don't support arrays; for string arrays use IEnumerables instead
		public static bool ContainsIgnoreCaseOpt<T>(this IEnumerable<T> values, string value) {
			// Null or empty gives false before any type test.
			if (!values.AnyOpt()) return false;
			// A string is itself a sequence of chars, so a string receiver gets a substring
			// search.
			if ((object)values is string) return ((object)values as string).ContainsIgnoreCaseOpt(value);
			if (values is HashSet<string>) {
				// This LINQ Contains with a comparer walks the set linearly, since the set's own
				// comparer may differ.
				return (values as HashSet<string>).Contains(value, StringComparer.OrdinalIgnoreCase);
			}
			if (typeof(T) == typeof(string)) {
				return (values as IEnumerable<string>).Contains(value, StringComparer.OrdinalIgnoreCase);
			}
			// Any element type other than string is refused with ArgumentException.
			throw new ArgumentException("values type '" + typeof(T).FullName + "' is not supported by this method.");
		}

		public static IEnumerable<T> DenullOpt<T>(this IEnumerable<T> values) {
			// Never returns null; a null input gives a new empty list.
			return (values == null) ? new List<T>() : values;
		}

		public static List<T> DenullOpt<T>(this List<T> values) {
			return (values == null) ? new List<T>() : values;
		}

		public static IEnumerable<T> AnyElseOpt<T>(this IEnumerable<T> values, T useIfEmptyOrNull) {
			// The single fallback value is wrapped in a one-element list.
			return values.AnyElseOpt(useIfEmptyOrNull.ToListOfOne());
		}

		public static IEnumerable<T> AnyElseOpt<T>(this IEnumerable<T> values, IEnumerable<T> useIfEmptyOrNull) {
			// The fallback is used when values is null or empty.
			return (values.AnyOpt()) ? values : useIfEmptyOrNull;
		}

		public static bool Upsert<K>(this HashSet<K> set, K key) {
			// Returns true only when the key was added; a key already in the set is left alone.
			if (set.Contains(key)) {
				return false;
			}
			set.Add(key);
			return true;
		}

		/// <summary>
		/// Returns the keys actually added, in input order; a key repeated in the input is reported
		/// once.
		/// </summary>
		public static List<K> Upsert<K>(this HashSet<K> set, IEnumerable<K> keysToUpsert) {
			var wasInsertedList = new List<K>();
			foreach (var key in keysToUpsert) {
				var wasInserted = set.Upsert(key);
				if (wasInserted) {
					wasInsertedList.Add(key);
				}
			}
			return wasInsertedList;
		}

		public static bool Upsert<K, V>(this Dictionary<K, V> map, K key, V value = default(V)) {
			// An existing key keeps its old value and false is returned; nothing is overwritten.
			if (map.ContainsKey(key)) {
				return false;
			}
			map[key] = value;
			return true;
		}

		/// <summary>
		/// Every new key gets the same value; duplicates in keys are added once.
		/// </summary>
		public static List<K> Upsert<K, V>(this Dictionary<K, V> map, List<K> keys, V value = default(V)) {
			var wasInsertedKeys = new List<K>();
			foreach (var key in keys) {
				var wasInserted = map.Upsert(key, value);
				if (wasInserted) {
					wasInsertedKeys.Add(key);
				}
			}
			return wasInsertedKeys;
		}

		public static T SingleExactOrDefaultOpt<T>(this IEnumerable<T> values, Func<T, bool> predicateOpt = null) {
			// Gives default(T) for null or empty input and, after filtering, for zero or several
			// matches, where Single would throw. For value types this default cannot be told apart
			// from a real match equal to default.
			if (!values.AnyOpt()) return default(T);
			var filteredList = (predicateOpt != null ? values.Where(predicateOpt) : values).ToList();
			return (filteredList.Count() != 1) ? default(T) : filteredList.First();
		}

		public static IEnumerable<Tuple<T, T>> TriangleJoin<T>(this IEnumerable<T> values) where T : IComparable {
			// https://stackoverflow.com/a/24062919
			return from a in values
						 from b in values
						 where a.CompareTo(b) < 0
						 select Tuple.Create(a, b);
		}

		// while this can be done in Linq directly, the implementations tend to be fairly complicated
		// https://stackoverflow.com/a/26878134
		// https://stackoverflow.com/questions/234882/is-there-a-linq-full-outer-join
		// https://stackoverflow.com/questions/273999/joins-in-ling-to-objects-with-null-values
		public static IEnumerable<TResult> FullOuterJoin<TA, TB, TKey, TResult>(
			this IEnumerable<TA> a,
			IEnumerable<TB> b,
			Func<TA, TKey> selectKeyA,
			Func<TB, TKey> selectKeyB,
			Func<TA, TB, TKey, TResult> projection,
			TA defaultA = default(TA),
			TB defaultB = default(TB),
			IEqualityComparer<TKey> cmp = null) {
			// A null comparer means default equality for keys.
			cmp = cmp ?? EqualityComparer<TKey>.Default;
			var alookup = a.ToLookup(selectKeyA, cmp);
			var blookup = b.ToLookup(selectKeyB, cmp);
			// The key set is the union of both sides' keys, so keys present on only one side still
			// get rows.
			var keys = new HashSet<TKey>(alookup.Select(p => p.Key), cmp);
			keys.UnionWith(blookup.Select(p => p.Key));
			// Each key gives the cross product of its matches, with the missing side replaced by
			// its default. With A keys {1,2} and B keys {2,3}: key 1 pairs A's items with
			// defaultB, key 2 pairs every A item with every B item, key 3 pairs defaultA with B's
			// items.
			var join = from key in keys
								 from xa in alookup[key].DefaultIfEmpty(defaultA)
								 from xb in blookup[key].DefaultIfEmpty(defaultB)
								 select projection(xa, xb, key);
			// The lookups are built now, but the join runs on enumeration, in the key set's order.
			return join;
		}

		public static IEnumerable<TResult> FullOuterGroupJoin<TA, TB, TKey, TResult>(
			this IEnumerable<TA> a,
			IEnumerable<TB> b,
			Func<TA, TKey> selectKeyA,
			Func<TB, TKey> selectKeyB,
			Func<IEnumerable<TA>, IEnumerable<TB>, TKey, TResult> projection,
			IEqualityComparer<TKey> cmp = null) {
			cmp = cmp ?? EqualityComparer<TKey>.Default;
			var alookup = a.ToLookup(selectKeyA, cmp);
			var blookup = b.ToLookup(selectKeyB, cmp);
			var keys = new HashSet<TKey>(alookup.Select(p => p.Key), cmp);
			// One result per key in the union; a lookup returns an empty sequence for a key it
			// lacks, so the missing side is empty rather than default.
			keys.UnionWith(blookup.Select(p => p.Key));
			// https://stackoverflow.com/a/6113150
			var join = from c in keys.Select(key => new { key, xa = alookup[key] })
								 select projection(c.xa, blookup[c.key], c.key);
			return join;
		}

		public static IOrderedEnumerable<T> OrderByNullsLast<T, K>(this IEnumerable<T> values, Func<T, K> selector = null) {
			// Ordering by "is null" puts false (non-null) first, then values or keys sort with
			// their default comparer. Without a selector, K cannot be inferred and must be given.
			return (selector == null)
				? values.OrderBy(v => v == null).ThenBy(v => v)
				: values.OrderBy(v => selector(v) == null).ThenBy(v => selector(v));
		}

		public static IOrderedEnumerable<T> ThenByNullsLast<T, K>(this IOrderedEnumerable<T> values, Func<T, K> selector = null) {
			// Same rule as OrderByNullsLast, added as further sort keys on an existing order.
			return (selector == null)
				? values.ThenBy(v => v == null).ThenBy(v => v)
				: values.ThenBy(v => selector(v) == null).ThenBy(v => selector(v));
		}

		public static List<T> ToListOrNull<T>(this IEnumerable<T> values, bool nullifyAlsoIfEmpty = true) {
			// Null gives null, and an empty sequence does too unless nullifyAlsoIfEmpty is false.
			return (values != null && (!nullifyAlsoIfEmpty || values.Any()))
				? values.ToList() : null;
		}

		public static IEnumerable<R> SelectOpt<T, R>(this IEnumerable<T> values, Func<T, R> predicateOpt = null) {
			// A null sequence gives an empty list instead of throwing.
			if (values == null) return new List<R>();
			else return values.Select(predicateOpt);
		}

		public static IEnumerable<T> WhereOpt<T>(this IEnumerable<T> values, Func<T, bool> predicateOpt = null) {
			// A null sequence gives an empty list instead of throwing.
			if (values == null) return new List<T>();
			else return values.Where(predicateOpt);
		}

		public static T? SingleOrNullOpt<T>(this IEnumerable<T> values) where T : struct {
			// Null or empty gives null; more than one element makes Single throw
			// InvalidOperationException.
			return values != null && values.Any()
				? values.Single()
				: (T?)null;
		}

		public static int CountOpt<T>(this IEnumerable<T> values, Func<T, bool> predicateOpt = null) {
			// Null counts as zero elements.
			if (values == null) return 0;
			return (predicateOpt == null) ? values.Count() : values.Count(predicateOpt);
		}

		public static T FirstOrDefaultOpt<T>(this IEnumerable<T> values) {
			// Null gives default(T), the same as an empty sequence.
			return values == null ? default(T) : values.FirstOrDefault();
		}

		public static List<T> IntersectAll<T>(this IEnumerable<IEnumerable<T>> lists) {
			// http://stackoverflow.com/a/2319080
			HashSet<T> hashSetIntersection = null;
			// The first list seeds the set and each later one intersects it: {1,2,3}, {2,3,4},
			// {3,5} give {3}. Duplicates disappear and order follows the set.
			foreach (var list in lists) {
				if (hashSetIntersection == null) {
					hashSetIntersection = new HashSet<T>(list);
				}
				else {
					hashSetIntersection.IntersectWith(list);
				}
			}
			// With no lists at all the set stays null, and an empty list is returned.
			return hashSetIntersection?.ToList() ?? new List<T>();
		}

		// http://stackoverflow.com/a/2472827
		public static int FirstIndex<T>(this IEnumerable<T> items, Func<T, bool> predicate) {
			if (items == null) throw new ArgumentNullException("items");
			if (predicate == null) throw new ArgumentNullException("predicate");

			// The index is zero-based; -1 means no item matched, and enumeration stops at the
			// first match.
			int retVal = 0;
			foreach (var item in items) {
				if (predicate(item)) return retVal;
				retVal++;
			}
			return -1;
		}

		// returns null if string is not a valid number
		public static decimal? ToDecimal(this string str) {
			// Parsing uses the current culture and allows group separators, so "1,5" gives 15
			// under a culture with '.' decimals and 1.5 under one with ',' decimals.
			return decimal.TryParse(str, out var value) ? (decimal?)value : null;
		}

		public static T Get<T>(this Dictionary<int, IMachiningFeatureProperty> map, PropId propId) where T : class {
			// The enum is keyed by its int value; a missing key leaves s null.
			map.TryGetValue((int)propId, out var s);
			// A property of another type also gives null, because "as" does not throw.
			return s as T;
		}

		public static string GetDomain(this string userName) {
			// Only the first backslash splits: "ab\cd" gives "ab", and a name without one gives
			// "".
			int index = userName.IndexOf("\\", StringComparison.Ordinal);
			return index > -1 ? userName.Substring(0, index) : string.Empty;
		}

		public static string GetLogin(this string userName) {
			int index = userName.IndexOf("\\", StringComparison.Ordinal);
			// "ab\cd" gives "cd"; a name without a backslash is returned whole.
			return index > -1 ? userName.Substring(index + 1, userName.Length - index - 1) : userName;
		}

		public static int TryGetIntOrZero(this string intStr) {
			// Unparsable or null text gives 0, the same as "0".
			return int.TryParse(intStr, out var result) ? result : 0;
		}

		/// <summary>
		/// Returns a decimal without any zero padding on the right side of the decimal along with decimal
		/// indicator. If the decimal is zero, then the method still returns a zero.
		/// </summary>
		/// <param name="value">The decimal value</param>
		/// <returns> The given decimal in the invariant culture, without any padding and decimal indicator.
		/// Returns "0" if the value is zero.
		/// </returns>
		public static string ToStringTrimmed(this decimal value) {
			var trimmedValue = value.ToStringInvariant();
			// Only text with a decimal point is trimmed, so "100" keeps its zeros while "1.500"
			// gives "1.5".
			if (trimmedValue.IndexOf('.') != -1) {
				trimmedValue = trimmedValue.TrimEnd('0');
				// After the zeros go, a bare point is removed too: "2.000" becomes "2." and then
				// "2".
				trimmedValue = trimmedValue.TrimEnd('.');
			}
			return trimmedValue == string.Empty ? "0" : trimmedValue;
		}

		public static bool IsHttpStatusCode(this Exception ex, HttpStatusCode code) {
			// Only a WebException that directly carries an HTTP response is checked; inner
			// exceptions are not inspected.
			if (ex is WebException webException) {
				if (webException.Response is HttpWebResponse httpWebResponse) {
					return httpWebResponse.StatusCode == code;
				}
			}
			return false;
		}

		public static IEnumerable<IEnumerable<T>> Batch<T>(this IEnumerable<T> source, int size) {
			// http://stackoverflow.com/a/20953521; not inspired by
			// http://code.google.com/p/morelinq/wiki/OperatorsOverview#Batch,_MaxBy_and_MinBy
			// as I couldn't get block syntax to work, and it uses a result selector anyway
			T[] bucket = null;
			// count is the fill level of the current bucket.
			var count = 0;

			foreach (var item in source) {
				if (bucket == null)
					bucket = new T[size];

				// A new bucket array is made only when the previous one was handed out, so no
				// yielded batch is overwritten later.
				bucket[count++] = item;
				if (count != size)
					continue;

				// The array is wrapped in a Select, so callers get a sequence and not the array; 7
				// items with size 3 give batches of 3, 3 and 1.
				yield return bucket.Select(x => x);

				bucket = null;
				count = 0;
			}

			// Return the last bucket with all remaining elements
			if (bucket != null && count > 0)
				yield return bucket.Take(count);
		}

		public static TwoWayMap<TKey, TValue> ToTwoWayMap<TSource, TKey, TValue>(
			this IEnumerable<TSource> source,
			Func<TSource, TKey> keySelector,
			Func<TSource, TValue> valueSelector,
			IEqualityComparer<TKey> keyComparer = null,
			IEqualityComparer<TValue> valueComparer = null) {

			// Either comparer may be null here; TwoWayMap decides what that means and what Add
			// does with a duplicate key or value.
			var result = new TwoWayMap<TKey, TValue>(keyComparer, valueComparer);
			foreach (var item in source) {
				result.Add(keySelector(item), valueSelector(item));
			}
			return result;
		}

		public static void AddIfNotExistElseDonotOverwrite<T, TK>(this Dictionary<T, TK> dictionary, T key, TK value) {
			// An existing key keeps its old value; the found value is not used.
			if (dictionary.TryGetValue(key, out var oldValue)) return;
			dictionary.Add(key, value);
		}

		public static void AddIfNotExistElseDonotOverwrite<T, TK, TV>(this Dictionary<T, Dictionary<TK, TV>> dictionary, T mainKey, TK subKey, TV subValue) {
			// A null main or sub key is ignored silently; for value-type keys this test never
			// applies.
			if (mainKey == null || subKey == null) return;
			if (dictionary.ContainsKey(mainKey)) {
				// An existing inner dictionary gets the sub key only if that key is new.
				dictionary[mainKey].AddIfNotExistElseDonotOverwrite(subKey, subValue);
				return;
			}
			dictionary.Add(mainKey, new Dictionary<TK, TV> { { subKey, subValue } });
		}

		public static void AddIfNotExistElseMerge<T, TV>(this Dictionary<T, List<TV>> dict1, T key, TV value) {
			if (dict1.ContainsKey(key)) {
				// List.Contains uses default equality and a linear scan, so each value appears at
				// most once per key.
				if (!dict1[key].Contains(value)) {
					dict1[key].Add(value);
				}
			}
			else {
				// A new key starts a list holding only this value.
				dict1.Add(key, new List<TV> { value });
			}
		}

		#endregion // Ex

		#region Enumeration extensions

		public static bool IsJaldetia(this ClientAppPrivateLabel capl) {
			// Six labels give true; every other value gives false.
			switch (capl) {
				case ClientAppPrivateLabel.Jaldetia:
				case ClientAppPrivateLabel.JaldetiaMobile:
				case ClientAppPrivateLabel.JaldetiaFutureTechConnection:
				case ClientAppPrivateLabel.JaldetiaMTDirect:
				case ClientAppPrivateLabel.JaldetiaReboot:
				case ClientAppPrivateLabel.JaldetiaWeb: return true;
			}
			return false;
		}

		public static bool IsDev(this WebServerMode webServerMode) {
			// Both Test and Development count as dev modes.
			return webServerMode == WebServerMode.Test || webServerMode == WebServerMode.Development;
		}

		public static string ToPathName(this ApplicationType appType) {
			// Server maps to the fixed text "Server"; other values use their enum name.
			return (appType == ApplicationType.Server) ? "Server" : appType.ToString();
		}

		/// <summary>
		/// "Degraded mode" capls are ones we are confident emulate legacy MT and NC approaches for saving
		/// code, because those capls don't call MiviNor.GetUserSettings in various session setup methods.
		/// <br/>Note when adding to this, you should look for other clientapps by searching text
		/// "DetermineClientAppPrivateLabel" to see whether they may opt in to degraded session as well.
		/// </summary>
		private static List<ClientAppPrivateLabel> __degradedModeSupportedCapls = new List<ClientAppPrivateLabel> {
			ClientAppPrivateLabel.MiviNor,
			ClientAppPrivateLabel.USQMiviNor,
			ClientAppPrivateLabel.MitatecInformer,
			ClientAppPrivateLabel.Jaldetia,
			ClientAppPrivateLabel.JaldetiaMobile,
			ClientAppPrivateLabel.JaldetiaFutureTechConnection,
			ClientAppPrivateLabel.MtConnection,
			ClientAppPrivateLabel.MtApi,
			ClientAppPrivateLabel.MtApiConnect,
		};

		public static bool SupportsDegradedSessionMode(this ClientAppPrivateLabel capl) {
			// A linear search of the static list above.
			return __degradedModeSupportedCapls.Contains(capl);
		}

		public static bool IsRegisteredKind(this UserType userType) {
			// Membership in the set CommonUtil defines; the three kind tests are independent
			// lookups.
			return CommonUtil.RegisteredUserTypes.Contains(userType);
		}

		public static bool IsTestKind(this UserType userType) {
			return CommonUtil.TestUserTypes.Contains(userType);
		}

		public static bool IsUnregisteredKind(this UserType userType) {
			return CommonUtil.UnregisteredUserTypes.Contains(userType);
		}

		public static bool IsActive(this ToolStatus toolStatus) {
			return toolStatus == ToolStatus.Active;
		}

		public static bool IsObsolete(this ToolStatus toolStatus) {
			return toolStatus == ToolStatus.Obsolete;
		}

		public static bool IsUnavailable(this ToolStatus toolStatus) {
			return toolStatus == ToolStatus.Unavailable;
		}

		#endregion // Enumeration extensions

		#region Chunks, nulls and conversions

		public static IEnumerable<T[]> Chunkify<T>(this IEnumerable<T> source, int size, bool shrinkLast = true) {
			// The method is an iterator, so these checks run at the first MoveNext, not at the
			// call.
			if (source == null) throw new ArgumentNullException(nameof(source));
			if (size < 1) throw new ArgumentOutOfRangeException(nameof(size));
			using (var iter = source.GetEnumerator()) {
				while (iter.MoveNext()) {
					// Every chunk is a new array, so callers may keep or change chunks they have
					// received.
					var chunk = new T[size];
					chunk[0] = iter.Current;
					var count = 1;
					// count < size is tested before MoveNext, so no element is taken past a full
					// chunk and the source is read only once.
					for (; count < size && iter.MoveNext(); count++) {
						chunk[count] = iter.Current;
					}
					// With shrinkLast the final chunk is cut to its real size; without it, empty
					// slots keep default(T). Five items with size 2 give [a,b], [c,d], [e] or [e,
					// default].
					if (count < size && shrinkLast) Array.Resize(ref chunk, count);
					yield return chunk;
				}
			}
		}

		public static List<List<long>> SplitIds(this IEnumerable<long> source, int size = 500) {
			// 1200 ids give lists of 500, 500 and 200.
			return source.Chunkify(size).ToList().Select(chunk => chunk.ToList()).ToList();
		}

		public static string NullIf(this string value, string equalsThis, bool ignoreCase = false) {
			// string.Compare uses the current culture; two nulls compare equal, so null with null
			// gives null.
			return string.Compare(value, equalsThis, ignoreCase) == 0 ? null : value;
		}

		public static string NullIf(this string value, object equalsThis) {
			// equalsThis is turned into text first, so "5".NullIf(5) gives null; a null equalsThis
			// throws NullReferenceException.
			return value == equalsThis.ToString() ? null : value;
		}

		public static string NullIfEmpty(this string value) {
			// Only "" becomes null; whitespace is kept, and null stays null.
			return value == "" ? null : value;
		}

		public static T? NullIf<T>(this T value, T equalsThis) where T : struct {
			// Uses default equality for T, so 0.NullIf(0) gives null and 1.NullIf(0) gives 1.
			return EqualityComparer<T>.Default.Equals(value, equalsThis) ? (T?)null : value;
		}

		public static T? NullIf<T>(this T? value, T equalsThis) where T : struct {
			// A null input stays null; otherwise the struct overload decides.
			return value.HasValue ? value.Value.NullIf(equalsThis) : null;
		}

		public static bool IsDefault<T>(this T value) {
			var defaultValue = default(T);
			// Equals is called on the value itself, so for a reference type a null value throws
			// NullReferenceException instead of returning true.
			return value.Equals(defaultValue);
		}

		public static byte[] ToBytes(this string s, Encoding encodingOpt = null, bool includeBom = false) {
			var encoding = encodingOpt ?? Encoding.UTF8;
			// With the BOM the encoding's preamble (3 bytes for UTF-8) goes first, and a null
			// string is treated as "". Without it, a null string makes GetBytes throw
			// ArgumentNullException.
			return includeBom
				? encoding.GetPreamble().Concat(encoding.GetBytes(s ?? "")).ToArray()
				: encoding.GetBytes(s);
		}

		public static MemoryStream ToMemoryStream(this string s, Encoding encodingOpt = null) {
			// Unlike GZip, the stream starts with the byte-order mark, and it is positioned at 0
			// ready for reading.
			return new MemoryStream(s.ToBytes(encodingOpt, true));
		}

		public static string AppendIfNotNull(this string value, string append) {
			// Null stays null instead of becoming just the appended text.
			return value != null ? value + append : null;
		}

		public static string ToHexString(this Color c) {
			// Alpha is dropped; each channel is two upper-case hex digits, so pure red gives
			// "#FF0000".
			return $"#{c.R:X2}{c.G:X2}{c.B:X2}";
		}

		public static T AddSorted<T>(this List<T> list, T item, IComparer<T> comparerOpt = null, bool allowDuplicates = true) {
			// The list must already be sorted by the same comparer; a null comparer means the
			// default one.
			var index = list.BinarySearch(item, comparerOpt);
			// When an equal item exists and duplicates are refused, the existing item is returned
			// and nothing is inserted.
			if (index >= 0 && !allowDuplicates) return list[index];
			// A negative result is the complement of the insertion point: in [1,3,5], searching 4
			// gives ~2, and 4 goes in at index 2.
			if (index < 0) index = ~index;
			list.Insert(index, item);
			return item;
		}

		public static List<T> ToListOfOne<T>(this T t) {
			return new List<T> { t };
		}

		public static List<T> ToListOpt<T>(this IEnumerable<T> l) {
			// Null or empty gives null, never an empty list.
			return (l != null && l.Any()) ? l.ToList() : null;
		}

		#endregion // Chunks, nulls and conversions

		#region Converters and other services

		public static bool IsIxrivikKindBrand(this Brand brand) {
			// True when the brand is in the list Converters gives for that publisher.
			return Converters.ListBrandsOfPublisher(PublisherId.Ixrivik).Contains(brand);
		}

		public static bool IsMcApp(this ClientAppPrivateLabel capl) {
			// Only two labels count; every other value gives false.
			switch (capl) {
				case ClientAppPrivateLabel.MiviNor:
				case ClientAppPrivateLabel.USQMiviNor:
					return true;
				default:
					return false;
			}
		}

		public static bool IsMachineSide(this AssemblyToolItemSide assemblyToolItemSide) {
			// Each listed value is sorted to one side; any other value, including one added to the
			// enum later, throws ArgumentOutOfRangeException, with the type name as ParamName and
			// the value as message.
			switch (assemblyToolItemSide) {
				case AssemblyToolItemSide.MultiInSpindle:
				case AssemblyToolItemSide.Radial:
				case AssemblyToolItemSide.Spindle:
				case AssemblyToolItemSide.Flange:
				case AssemblyToolItemSide.Clamp:
				case AssemblyToolItemSide.WorkpieceSideMachineNeighbor:
					return true;
				case AssemblyToolItemSide.Insert:
				case AssemblyToolItemSide.Tool:
					return false;
				case AssemblyToolItemSide.X:
				case AssemblyToolItemSide.Y:
					return true;
			}
			throw new ArgumentOutOfRangeException(
				$"{nameof(AssemblyToolItemSide)}", $"{assemblyToolItemSide}");
		}

		public static void AddIfNotExists<T>(this List<T> list, T memberToAdd) {
			// List.Contains scans linearly with default equality, so this grows slowly on long
			// lists.
			if (!list.Contains(memberToAdd)) list.Add(memberToAdd);
		}

		public static void Rethrow(this Exception ex) {
			// Only one level of inner exception is unwrapped; the captured exception is thrown
			// again with its original stack trace kept.
			ExceptionDispatchInfo.Capture(ex.InnerException ?? ex).Throw();
			// Throw() always throws, so this line does not run.
			throw new Exception();
		}

		public static void Sort<T ,F>(this List<T> list, Func<T,F> fieldSelector, bool ascending=true) where F:IComparable
			{
				// Descending order is got by negating each comparison.
				var factor = ascending ? 1 : -1;
				// List.Sort is unstable, so elements with equal keys may change order;
				// fieldSelector runs twice per comparison.
				list.Sort((a, b) => fieldSelector(a).CompareTo(fieldSelector(b)) * factor);
			}

		#endregion // Converters and other services
	} // ExtensionMethods
} // Namespace
