using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts;

/// <summary>
/// Loose response where every value is stored as a string in one dictionary. Only MapAttrToValue is
/// a DataMember; the typed properties are views over its keys.
/// </summary>
[DataContract(Namespace = "MiviNor.DataContracts")]
public class GenericResponse : IGenericResponse
{
    /// <summary>
    /// Private setter: the constructor creates the dictionary, and deserialization fills it through
    /// the DataMember.
    /// </summary>
    [DataMember]
    public Dictionary<String, String> MapAttrToValue { get; private set; }

    public GenericResponse()
    {
        MapAttrToValue = new Dictionary<string, string>();
    }

    /// <summary>
    /// Absent keys read as null via GetElseNull; setting replaces any earlier value.
    /// </summary>
    public string Status
    {
        get { return GetElseNull("Status"); }
        set { Add("Status", value); }
    }

    public string Name
    {
        get { return GetElseNull("Name"); }
        set { Add("Name", value); }
    }

    public string Msg
    {
        get { return GetElseNull("Msg"); }
        set { Add("Msg", value); }
    }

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
    /// Write-only. A null value throws. Inner details are written only when present, so stale inner
    /// values from an earlier assignment stay.
    /// </summary>
    public Exception Exception
    {
        set
        {
            ExceptionMessage = value.Message;
            ExceptionStackTrace = value.StackTrace;
            var inner = value.InnerException;
            if (inner != null)
            {
                InnerExceptionMessage = inner.Message;
                InnerExceptionStackTrace = inner.StackTrace;
            }
        }            
    }

    /// <summary>
    /// Unlike the string properties, reading a missing key throws KeyNotFoundException, and a
    /// non-numeric value throws FormatException.
    /// </summary>
    public int Id
    {
        get { return GetInt("Id"); }
        set { Add("Id", value); }
    }
    public int Size
    {
        get { return GetInt("Size"); }
        set { Add("Size", value); }
    }
    public long Id64
    {
        get { return GetInt64("Id64"); }
        set { Add("Id64", value); }
    }

    public string MD5
    {
        get { return GetElseNull("MD5"); }
        set { Add("MD5", value); }
    }

    /// <summary>
    /// Indexer assignment overwrites duplicates instead of throwing as Dictionary.Add would.
    /// </summary>
    public void Add(string attr, string value)
    {
        MapAttrToValue[attr] = value;
    }

    /// <summary>
    /// ToString uses the current culture, so decimals may be written with a comma and must be
    /// parsed under the same culture.
    /// </summary>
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

    /// <summary>
    /// Stored as ToBinary ticks so GetDateTime can restore the Kind; reading needs GetDateTime, not
    /// Get.
    /// </summary>
    public void Add(string attr, DateTime value)
    {
        MapAttrToValue[attr] = value.ToBinary().ToString();
    }

    /// <summary>
    /// Throws KeyNotFoundException for a missing key; use GetElseNull to get null instead.
    /// </summary>
    public string Get(string attr)
    {
        var s = MapAttrToValue[attr];
        return s;
    }

    public string GetElseNull(string attr)
    {
        string s;
        if (!MapAttrToValue.TryGetValue(attr, out s))
            return null;
        return s;
    }

    public int GetInt(string attr)
    {
        return Int32.Parse(MapAttrToValue[attr]);
    }

    public long GetInt64(string attr)
    {
        return Int64.Parse(MapAttrToValue[attr]);
    }

    /// <summary>
    /// Falls back to a double parse when the decimal parse fails, for example for exponent text
    /// such as "1E5"; that path can lose precision.
    /// </summary>
    public decimal GetDecimal(string attr)
    {
        decimal v;
        if (Decimal.TryParse(MapAttrToValue[attr], out v))
            return v;
        return (decimal)GetDouble(attr);
    }

    public double GetDouble(string attr)
    {
        return Double.Parse(MapAttrToValue[attr]);
    }

    public bool GetBool(string attr)
    {
        return Boolean.Parse(MapAttrToValue[attr]);
    }

    public DateTime GetDateTime(string attr)
    {
        return DateTime.FromBinary(Int64.Parse(MapAttrToValue[attr]));
    }

    /// <summary>
    /// Keys are sorted so output order is stable. Example: keys Name and Id print as "Id:  5" then
    /// "Name:  x".
    /// </summary>
    public string ToString(string linePrefix = null)
    {
        if (linePrefix == null)
            linePrefix = "";
        var sb = new StringBuilder();
        var keys = MapAttrToValue.Keys.ToList();
        keys.Sort();
        foreach (var key in keys)
        {
            sb.AppendLine(linePrefix + key + ":  " + (MapAttrToValue[key] == null ? "null" : MapAttrToValue[key].ToString()));
        }
        return sb.ToString();
    }
}
