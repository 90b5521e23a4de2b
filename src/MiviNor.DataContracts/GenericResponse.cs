/*
 * A loosely typed, serializable response that keeps every value as a string in one dictionary
 * keyed by attribute name. The typed Add overloads turn values into strings on write, and the
 * matching Get methods parse them back, so a reader must use the getter that pairs with the
 * writer's overload. The named properties, such as Status, Msg and Id, are wrappers over fixed
 * keys in the same dictionary.
 */
using MiviNor.DataContractsInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class GenericResponse : IGenericResponse
    {
        /// <summary>
        /// This is the only data member, so the named properties reach the wire only through their
        /// entries here.
        /// </summary>
        [DataMember]
        public Dictionary<string, string> MapAttrToValue { get; private set; }

        public GenericResponse()
        {
            MapAttrToValue = new Dictionary<string, string>();
        }

        //  =============================  BEGIN Status and Friends
        //
        public string Status { get { return GetElseNull("Status"); } set { Add("Status", value); } }

        public string Name { get { return GetElseNull("Name"); } set { Add("Name", value); } }

        public string Msg { get { return GetElseNull("Msg"); } set { Add("Msg", value); } }

        public string ExceptionMessage
        {
            get { return GetElseNull("ExceptionMessage"); }
            set { Add("ExceptionMessage", value); }
        }

        public string ExceptionStackTrace
        {
            get { return GetElseNull("ExceptionStackTrace"); }
            set { Add("ExceptionStackTrace", value); }
        }

        public string InnerExceptionMessage
        {
            get { return GetElseNull("InnerExceptionMessage"); }
            set { Add("InnerExceptionMessage", value); }
        }

        public string InnerExceptionStackTrace
        {
            get { return GetElseNull("InnerExceptionStackTrace"); }
            set { Add("InnerExceptionStackTrace", value); }
        }

        /// <summary>
        /// Write-only; it copies the message and stack trace, and those of the inner exception only
        /// when one exists, so just one level of nesting is kept.
        /// </summary>
        public Exception Exception
        {
            set
            {
                ExceptionMessage = value.Message; ExceptionStackTrace = value.StackTrace;
                Exception innerException = value.InnerException;
                if (innerException != null)
                {
                    InnerExceptionMessage = innerException.Message; InnerExceptionStackTrace = innerException.StackTrace;
                }
            }
        }

        /// <summary>
        /// Unlike the string properties, which give null, reading Id, Size or Id64 before it is set
        /// throws, because the key is missing.
        /// </summary>
        public int Id { get { return GetInt("Id"); } set { Add("Id", value); } }

        public int Size { get { return GetInt("Size"); } set { Add("Size", value); } }

        public long Id64 { get { return GetInt64("Id64"); } set { Add("Id64", value); } }

        public string MD5 { get { return GetElseNull("MD5"); } set { Add("MD5", value); } }
        //
        //  =============================  END Status and Friends

        public void Add(string attr, string value)
        {
            // Indexer assignment replaces an existing entry, so a second write to the same key
            // keeps the last value.
            MapAttrToValue[attr] = value;
        }

        public void Add(string attr, int value)
        {
            MapAttrToValue[attr] = value.ToString();
        }

        public void Add(string attr, decimal value)
        {
            MapAttrToValue[attr] = value.ToString();
        }

        public void Add(string attr, bool value)
        {
            MapAttrToValue[attr] = value.ToString();
        }

        public void Add(string attr, DateTime value)
        {
            // Stored as the ToBinary long, which also keeps the DateTimeKind, so it reads back
            // correctly only through GetDateTime.
            MapAttrToValue[attr] = value.ToBinary().ToString();
        }

        public string Get(string attr)
        {
            return MapAttrToValue[attr];
        }

        public string GetElseNull(string attr)
        {
            if (MapAttrToValue.TryGetValue(attr, out string value))
            {
                return value;
            }

            return null;
        }

        public int GetInt(string attr)
        {
            return int.Parse(MapAttrToValue[attr]);
        }

        public long GetInt64(string attr)
        {
            return long.Parse(MapAttrToValue[attr]);
        }

        public decimal GetDecimal(string attr)
        {
            // Falls back to double parsing for text that decimal.TryParse rejects by default, such
            // as exponent form: "1E-05" fails here, then parses as a double and casts to 0.00001.
            if (decimal.TryParse(MapAttrToValue[attr], out var result))
            {
                return result;
            }
            else
            {
                return (decimal)GetDouble(attr);
            }
        }

        public double GetDouble(string attr)
        {
            return double.Parse(MapAttrToValue[attr]);
        }

        public bool GetBool(string attr)
        {
            return bool.Parse(MapAttrToValue[attr]);
        }

        public DateTime GetDateTime(string attr)
        {
            return DateTime.FromBinary(long.Parse(MapAttrToValue[attr]));
        }

        /// <summary>
        /// Writes entries sorted by key, one per line as prefix, key, colon, two spaces, value, and
        /// prints null values as null; for example, prefix "&gt;" and Status OK give "&gt;Status:
        /// OK".
        /// </summary>
        public string ToString(string linePrefix = null)
        {
            linePrefix = linePrefix ?? "";

            StringBuilder sb = new StringBuilder();
            var keyList = MapAttrToValue.Keys.ToList();
            keyList.Sort();
            foreach (var key in keyList)
            {
                sb.AppendLine($"{linePrefix}{key}:  {(MapAttrToValue[key] != null ? MapAttrToValue[key].ToString() : "null")}");
            }

            return sb.ToString();
        }
    }
}
