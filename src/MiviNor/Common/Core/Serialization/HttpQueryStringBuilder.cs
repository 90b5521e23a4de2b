using System;
using System.Linq;
using MiviNor.DataContractsInterface;

namespace MiviNor.Common.Core.Serialization
{
    /// <summary>
    /// Writes the query context fields as the leading pairs of a request's query string, under the
    /// names the QueryContext parsing constructor reads back: brands as one CSV of enum numbers, the
    /// other values by enum name, each quoted and escaped. Nothing trails the last pair, so
    /// "&amp;name=value" pairs can follow.
    /// </summary>
    public static class HttpQueryStringBuilder
    {
        public static string ToQueryString(IQueryContextFields context)
        {
            return string.Join("&",
                Pair(ArgumentNames.BrandList, string.Join(",", context.Brands.Select(b => (int)b))),
                Pair(ArgumentNames.SearchBasis, context.SearchBasis.ToString()),
                Pair(ArgumentNames.Language, context.LanguageId.ToString()),
                Pair(ArgumentNames.Units, context.Unit.ToString()),
                Pair(ArgumentNames.UseStagingArea, context.UseStagingDatabase.ToString()));
        }

        private static string Pair(string name, string value)
        {
            return name + "='" + Uri.EscapeDataString(value.Replace("'", "''")) + "'";
        }
    }
}
