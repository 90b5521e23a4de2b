/*
 * Loose key-value response whose attributes are exposed as a string-to-string map, written through
 * typed Add overloads and read back through typed getters by attribute name. It also carries fixed
 * fields for status, name, message, exception and inner exception details, ids, size and MD5.
 */
using System;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    public interface IGenericResponse
    {
        Dictionary<string, string> MapAttrToValue { get; }
        string Status { get; }
        string Name { get; }
        string Msg { get; }
        string ExceptionMessage { get; }
        string ExceptionStackTrace { get; }
        string InnerExceptionMessage { get; }
        string InnerExceptionStackTrace { get; }
        int Id { get; }
        int Size { get; }
        /// <summary>
        /// 64-bit counterpart to the int Id.
        /// </summary>
        long Id64 { get; }
        string MD5 { get; }

        /// <summary>
        /// Because the map stores strings, the int, decimal and bool overloads let callers pass
        /// those values without formatting them first.
        /// </summary>
        void Add(string attr, string value);

        void Add(string attr, int value);

        void Add(string attr, decimal value);

        void Add(string attr, bool value);

        string Get(string attr);
        string GetElseNull(string attr);
        int GetInt(string attr);
        long GetInt64(string attr);
        decimal GetDecimal(string attr);
        double GetDouble(string attr);
        bool GetBool(string attr);
        DateTime GetDateTime(string attr);

        string ToString(string linePrefix = null);
    }
}
