#region Using

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Diagnostics.Tracing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;

using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;
using MiviNor.Enumerations.Pub;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Common.Core.Logging;
using MiviNor.Common.Core.Serialization;

#endregion Using

namespace MiviNor.Common.Core
{
    public static class CommonUtil
    {
        public static IList<UserType> RegisteredUserTypes { get { return __registeredUserTypes.AsReadOnly(); } }

        public static IList<UserType> UnregisteredUserTypes { get { return __unregisteredUserTypes.AsReadOnly(); } }

        public static IList<UserType> TestUserTypes { get { return __testUserTypes.AsReadOnly(); } }

        public static string WhereTerm(ITypedProperty p, string op, object value)
        {
            string formattedValue = (p.PropertyType == PropertyType.String) ? "'" + value.ToString().Replace("'", "''") + "'" : value.ToString();
            return $" [{(int)p.PropertyId}] {op} {formattedValue} ";
        }

        public static IEnumerable<string> EnumStrings<T>(int startValue = Int32.MinValue, int endValue = Int32.MaxValue) where T : struct, IComparable
        {
            if (!typeof(T).IsEnum) throw new ArgumentException($"Generic type <T> is not an enumeration type.", nameof(T));

            List<string> retVal = new List<string>();

            foreach (T enumVal in EnumValues<T>())
            {
                long numericVal = Convert.ToInt64(enumVal);
                if (numericVal >= startValue && numericVal <= endValue) retVal.Add(enumVal.ToString());
            }

            return retVal;
        }

        /// <summary>
        /// Helper to avoid need to cast array and avoid having to specify type in call vs using Enum.GetValues(typeof(EnumType))
        /// </summary>
        public static Array EnumValues<T>()
        {
            return Enum.GetValues(typeof(T));
        }

        /// <summary>
        /// Helper to avoid having to specify type in call vs using Enum.GetNames(typeof(EnumType))
        /// </summary>
        public static Array EnumStrings<T>()
        {
            return Enum.GetNames(typeof(T));
        }
        
        /// <remarks>
        /// NonVirtualPropertyCount checking is not at compile-time as was originally intended, due to:  
        /// 1.) The fact that partial classes with the same partial method will not compile unless there are compile conditionals on the override vs the .NET guidance of checking IsPublic somewhere etc
        /// 2.) The issue of inconsistency is that FxCop or other static analysis would be defined off the data contracts, then that would need to be replicated in the 
        /// Xamarin screen property definitions, etc.
        /// </remarks>
        public static void DebugAssertNonVirtualPropertyCount(Type t, int expectedCount)
        {
            if (!IsDebugCompile) return;

            int nonVirtualPropertyCount = t.GetProperties().Where(p => p.GetMethod.IsVirtual == false).Count();

            try
            {
                Contract.Assert(nonVirtualPropertyCount == expectedCount,
                    $"Class {t.Name} has {nonVirtualPropertyCount} non-virtual properties, expected {expectedCount}.");
            }
            catch (Exception e)
            {
                LogLibrary.Fatal(e.ToString());
            }
        }

        public static string GetCachePath()
        {
            var filehandler = ApplicationObjectsProvider.Instance.Get<ILocalFilePathHandler>();
            if (filehandler != null)
            {
                return filehandler.GetUserCachePath(true);
            }
            else
            {
                throw new NullReferenceException("ILocalFilePathHandler is not registered in the ApplicationObjectsProvider");
            }
        }

        // truncates to seconds (no milliseconds for json interchange)
        public static DateTime TruncateUtcToSec(DateTime? utcElseNullForNow = null)
        {
            DateTime now = utcElseNullForNow ?? DateTime.UtcNow;
            DateTime nowInSec = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, DateTimeKind.Utc);
            return nowInSec;
        }

        public static long GetMillisSince1970(DateTime? utcDate = null)
        {
            return (long)((utcDate ?? DateTime.UtcNow) - __Utc1970).TotalMilliseconds;
        }

        /// <summary>
        /// Convert a # (iMillisSince1970) of millisec since 1/1/1970 (unix time) to a UTC datetime
        /// </summary>
        /// <param name="iMillisSince1970"></param>
        /// <returns></returns>
        public static DateTime GetUtcGiven1970Millis(long iMillisSince1970)
        {
            return __Utc1970.AddTicks(iMillisSince1970 * TimeSpan.TicksPerMillisecond);
        }

        /// <summary>
        /// Split out from MiviNorSiteCached - pretty brute force in trying to resolve built-in type (such as Single) into CLR equivalent but this function has been pulled from complex
        /// systems code before and does validate against it.
        /// </summary>
        public static Type GetType(string typeName)
        {
            if (String.IsNullOrEmpty(typeName))
                throw new ArgumentNullException("typeName");

            if (typeName.Contains("."))
            {
                try
                {
                    return Type.GetType(typeName);
                }
                catch (Exception) { } //fail silently until force to throw below 
            }

            bool isArray = false;
            if (typeName.IndexOf("[]") != -1)
            {
                isArray = true;
                typeName = typeName.Remove(typeName.IndexOf("[]"), 2);
            }
            bool isNullable = false;
            if (typeName.IndexOf("?") != -1)
            {
                isNullable = true;
                typeName = typeName.Remove(typeName.IndexOf("?"), 1);
            }

            typeName = typeName.ToLowerInvariant();
            string typeNameFullyQualified = null;
            switch (typeName)
            {
                case "bool":
                case "boolean":
                    typeNameFullyQualified = "System.Boolean";
                    break;
                case "byte":
                    typeNameFullyQualified = "System.Byte";
                    break;
                case "char":
                    typeNameFullyQualified = "System.Char";
                    break;
                case "datetime":
                    typeNameFullyQualified = "System.DateTime";
                    break;
                case "datetimeoffset":
                    typeNameFullyQualified = "System.DateTimeOffset";
                    break;
                case "decimal":
                    typeNameFullyQualified = "System.Decimal";
                    break;
                case "double":
                    typeNameFullyQualified = "System.Double";
                    break;
                case "float":
                    typeNameFullyQualified = "System.Single";
                    break;
                case "int16":
                case "short":
                    typeNameFullyQualified = "System.Int16";
                    break;
                case "int32":
                case "int":
                    typeNameFullyQualified = "System.Int32";
                    break;
                case "int64":
                case "long":
                    typeNameFullyQualified = "System.Int64";
                    break;
                case "object":
                    typeNameFullyQualified = "System.Object";
                    break;
                case "sbyte":
                    typeNameFullyQualified = "System.SByte";
                    break;
                case "string":
                    typeNameFullyQualified = "System.String";
                    break;
                case "timespan":
                    typeNameFullyQualified = "System.TimeSpan";
                    break;
                case "uint16":
                case "ushort":
                    typeNameFullyQualified = "System.UInt16";
                    break;
                case "uint32":
                case "uint":
                    typeNameFullyQualified = "System.UInt32";
                    break;
                case "uint64":
                case "ulong":
                    typeNameFullyQualified = "System.UInt64";
                    break;
            }

            if (typeNameFullyQualified != null)
            {
                if (isArray)
                    typeNameFullyQualified += "[]";

                if (isNullable)
                    typeNameFullyQualified = "System.Nullable`1[" + typeNameFullyQualified + "]";
            }
            else
            {
                typeNameFullyQualified = typeName;
            }

            return Type.GetType(typeNameFullyQualified);
        }

        /// <copydoc cref="MiviNorSiteCached.GetDecimalFromCulturedString" />
        public static decimal GetDecimalFromString(string value)
        {
            decimal returnValue = new decimal();

            double doubleValue = 0;

            if (Double.TryParse(value, out doubleValue))
            {
                returnValue = Convert.ToDecimal(doubleValue);
            }
            else
            {
                Decimal.TryParse(value, out returnValue);
            }


            return returnValue;
        }

        /// <summary>
        /// Numeric Property Types are types for which we support user selecting criteria for example.
        /// </summary>
        private static readonly List<PropertyType> __numericPropertyTypes = new List<PropertyType>() { PropertyType.Int, PropertyType.Double, PropertyType.Decimal };

        public static bool IsNumericPropertyType(PropertyType propertyTypeId)
        {
            return __numericPropertyTypes.Contains(propertyTypeId);
        }

        public static bool IsNumericPropertyType(short propertyTypeId)
        {
            return IsNumericPropertyType((PropertyType)propertyTypeId);
        }

        public static bool IsNumericType(Type type)
        {
            if (type == null)
            {
                return false;
            }

            var typeCode = type.GetTypeCode();
            switch (typeCode)
            {
                case TypeCode.Byte:
                case TypeCode.Decimal:
                case TypeCode.Double:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.SByte:
                case TypeCode.Single:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                    return true;
                case TypeCode.Object:
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                    {
                        return IsNumericType(Nullable.GetUnderlyingType(type));
                    }
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Converts a numeric value to its string representation using the provided string conversion.
        /// </summary>
        /// <param name="type"><see cref="Type"/> of the numeric value.</param>
        /// <param name="value">Numeric value to convert.</param>
        /// <param name="provider">String formatting provider.</param>
        /// <returns>String representation of the numeric value.</returns>
        public static string NumericValueToString(Type type, object value, IFormatProvider provider)
        {
            var typeCode = type.GetTypeCode();
            switch (typeCode)
            {
                case TypeCode.Byte:
                    return ((byte)value).ToString(provider);
                case TypeCode.Decimal:
                    return ((decimal)value).ToString(provider);
                case TypeCode.Double:
                    // Use "R" (Round-trip conversion specifier) to make sure we have sufficient precision.
                    return ((double)value).ToString("R", provider);
                case TypeCode.Int16:
                    return ((short)value).ToString(provider);
                case TypeCode.Int32:
                    return ((int)value).ToString(provider);
                case TypeCode.Int64:
                    return ((long)value).ToString(provider);
                case TypeCode.SByte:
                    return ((sbyte)value).ToString(provider);
                case TypeCode.Single:
                    // Use "R" (Round-trip conversion specifier) to make sure we have sufficient precision.
                    return ((float)value).ToString("R", provider);
                case TypeCode.UInt16:
                    return ((ushort)value).ToString(provider);
                case TypeCode.UInt32:
                    return ((uint)value).ToString(provider);
                case TypeCode.UInt64:
                    return ((ulong)value).ToString(provider);
                case TypeCode.Object:
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                    {
                        if (value == null)
                        {
                            return string.Empty;
                        }

                        return NumericValueToString(Nullable.GetUnderlyingType(type), value, provider);
                    }

                    return string.Empty;
            }
            return string.Empty;
        }

        public static string DateTimeAsString(DateTime? dateTime, string format = "s")
        {
            if (dateTime != null)
            {
                // The "s" standard date time format ensures a string conversion to an ISO 8601 FormattedDateTime which is a JSON friendly format.
                return dateTime.Value.ToString(format);
            }

            return string.Empty;
        }

        public static LanguageId GetLanguageIdForCurrentCulture()
        {
            // Use English culture as default
            LanguageId languageId = LanguageId.InvariantCulture;

            var languageIds = Enum.GetValues(typeof(LanguageId)).Cast<LanguageId>().ToList();
            var currentCultureInfo = CultureInfo.CurrentUICulture;

            while (!string.IsNullOrEmpty(currentCultureInfo.Name))
            {
                LanguageId match = languageIds.FirstOrDefault(
                    languageId1 =>
                    string.Equals(MiviNor.Enumerations.Oav.EnumDescription.Description(languageId1), currentCultureInfo.Name, StringComparison.OrdinalIgnoreCase));
                if (match != default(LanguageId))
                {
                    languageId = match;
                    break;
                }

                currentCultureInfo = currentCultureInfo.Parent;
            }

            return languageId;
        }

        public static void SafelyPerformActionAndAggregateExceptions(Action action, List<Exception> exceptions)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                lock (exceptions)
                {
                    exceptions.Add(e);
                }
            }
        }

        public static string PrettyNameForSimplerGenerics(Type type)
        {
            if (type.GetGenericArguments().Length == 0)
            {
                return type.Name;
            }

            var parameters = type.GetGenericArguments();
            string typeName = type.Name;

            return typeName.Substring(0, typeName.IndexOf("`"))
                + "<"
                + string.Join(",", parameters.Select(PrettyNameForSimplerGenerics))
                + ">";
        }

        public static object Merge(object item1, object item2)
        {
            if (item1 == null || item2 == null)
            {
                return item1 ?? item2 ?? new System.Dynamic.ExpandoObject();
            }

            var expando = new System.Dynamic.ExpandoObject() as IDictionary<string, object>;
            foreach (PropertyInfo itemTypeProperty in item1.GetType().GetProperties())
            {
                expando[itemTypeProperty.Name] = itemTypeProperty.GetValue(item1, null);
            }

            foreach (PropertyInfo itemTypeProperty in item2.GetType().GetProperties())
            {
                expando[itemTypeProperty.Name] = itemTypeProperty.GetValue(item2, null);
            }

            return expando;
        }

        public static string SourceTreeMCWebConfigPathForTest()
        {
            return SourceTreePathForTest($@"Server\WebSites\MiviNor\Web.Config");
        }

        public static string SourceTreePathForTest(string appendRelativeFileOrDirOpt = null)
        {
            string sourcePath = null;
            string projectBuildDirectory = ProjectBuildDirectory();
            string[] testBuildParts = projectBuildDirectory.Split('\\');
            for (int i = testBuildParts.Length - 1; i >= 0; i--)
            {
                if (testBuildParts[i].EqualsIgnoreCaseOpt("Source"))
                {
                    sourcePath = string.Join("\\", testBuildParts, 0, i + 1);
                    break;
                }
            }

            if (String.IsNullOrEmpty(sourcePath))
            {
                throw new BaseException("Unable to determine source tree root directory given the project build directory '" + projectBuildDirectory + "'.");
            }

            if (!Directory.Exists(sourcePath))
            {
                throw new DirectoryNotFoundException(sourcePath);
            }

            if (!String.IsNullOrEmpty(appendRelativeFileOrDirOpt))
            {
                sourcePath = Path.Combine(sourcePath, appendRelativeFileOrDirOpt.TrimStart("/\\".ToCharArray()));
            }

            if (!File.Exists(sourcePath) && !Directory.Exists(sourcePath))
            {
                throw new ArgumentOutOfRangeException($@"Resulting path '{sourcePath}' does not exist as file or directory.");
            }
            return sourcePath;
        }

        /// <summary>
        /// Returns an incremental filename key by appended an index if needed to the given filename (on the assumption the name would be in use).
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="filename"></param>
        /// <param name="extension"></param>
        /// <param name="prefix"></param>
        /// <param name="matchedPath"></param>
        /// <returns></returns>
        public static string IncrementalFileName(string directory, string filename, string extension, List<string> matchedPath, string prefix = "")
        {
            extension = extension?.ToLower();
            try
            {
                filename = MakeValidFileName(filename);
                if (!Directory.Exists(directory))
                {
                    return prefix + filename;
                }

                var searchPattern = prefix + filename + "*" + extension;
                var filenames = Directory.GetFiles(directory, searchPattern).ToList();

                if (matchedPath.AnyOpt())
                {
                    filenames.AddRange(matchedPath);
                }

                var nameSeq = filenames.Count;
                if (filenames.Count > 0)
                {
                    if (!filenames.Any(f => f.Contains(prefix + filename + "." + extension)))
                    {
                        filenames = new List<string>();
                    }
                    else
                    {

                        for (int i = 1; i < filenames.Count; i++)
                        {
                            if (!filenames.Any(f => f.Contains(string.Format("{0}{1} ({2}).{3}", prefix, filename, i, extension))))
                            {
                                nameSeq = i;
                                break;
                            }
                        }
                    }
                }

                return filenames.Count > 0 ? string.Format("{0}{1} ({2})", prefix, filename, nameSeq) : prefix + filename;
            }
            catch (Exception)
            {
                return prefix + filename;
            }
        }

        /// <summary>
        /// Returns a given string adjusted for file naming constraints
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string MakeValidFileName(string name)
        {
            try
            {
                if (string.IsNullOrEmpty(name))
                {
                    return "";
                }

                string invalidChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()
                    .Concat(new[] { '/', '"' })
                    .ToArray()));
                string invalidReStr = string.Format(@"[{0}]+", invalidChars);

                return Regex.Replace(name, invalidReStr, "_");
            }
            catch (Exception)
            {
                return "MCAppFile";
            }
        }

        private static ConcurrentDictionary<Type, List<CultureInfo>> __resourceCultures = new ConcurrentDictionary<Type, List<CultureInfo>>();
        public static List<CultureInfo> CulturesOfResource<T>()
        {
            return __resourceCultures.GetOrAdd(typeof(T), t => {
                var rm = new ResourceManager(t);
                var cultures = CultureInfo.GetCultures(CultureTypes.AllCultures).Where(
                        c => !c.Equals(CultureInfo.InvariantCulture) && rm.GetResourceSet(c, true, false) != null).ToList();

                return cultures;
            });
            
        }

        public static bool IsModelTypeInfoCoordinateSystem(ModelInfoType type)
        {
            switch (type)
            {
                case ModelInfoType.CoordinateSystemDefault:
                case ModelInfoType.CoordinateSystemComment:
                case ModelInfoType.CoordinateSystemCommentAppended:
                case ModelInfoType.DrillReferencePoint:
                case ModelInfoType.CoordinateSystemCommentAndFileSlug:
                    return true;
                default:
                    return false;
            }
        }

        public static string GetSkuUID(string orderNumber, Brand brand, Vendor vendor)
        {
            return $"{((short)vendor)}_{((short)brand)}_{orderNumber}";
        }

        private static string ProjectBuildDirectory()
        {
            using (Stream stream = FileUtil.CreateStreamFromEmbeddedResource(Assembly.GetExecutingAssembly(), "ProjectDir.txt"))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd().Trim().TrimEnd('\\');
            }
        }

        static readonly DateTime __Utc1970 = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        static readonly bool IsDebugCompile =
#if DEBUG
            true;
#else
            false;
#endif //DEBUG

        private static readonly List<UserType> __registeredUserTypes = new List<UserType>() { UserType.Registered, UserType.RegisteredAutomatedTest, UserType.RegisteredTest };

        private static readonly List<UserType> __unregisteredUserTypes = new List<UserType>() { UserType.Unregistered, UserType.UnregisteredAutomatedTest, UserType.UnregisteredTest, UserType.Guest };

        private static readonly List<UserType> __testUserTypes = new List<UserType>() { UserType.RegisteredAutomatedTest, UserType.RegisteredTest, UserType.UnregisteredAutomatedTest, UserType.UnregisteredTest };
    }


}
