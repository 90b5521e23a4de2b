/*
 * Builds QueryString filters. Convert joins the clauses of several filters with AND.
 * AddQuickSearchFilter appends a quick-search clause to an existing query, or starts a new query
 * when none is given.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.Interface.ApplicationData;
using MiviNor.Client.Serializable.Types;
using MiviNor.Client.Serializable.Api;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Interface;

namespace MiviNor.Client.Services.Tasks
{
	public class HelperFunctions
	{
	    static string _stringAnd = " AND ";

	    public static QueryString Convert(IList<IFilterBase> filtersOpt)
		{
		    QueryString qs = null;
		    // Visible filters always pass. Hidden filters are kept only when their
		    // FilterPropertyId, read through IUnitsBasedFilterBase, equals 10415.
		    foreach (var filterBase in filtersOpt.DenullOpt().Where(f => !f.IsHidden || (int)((IUnitsBasedFilterBase)f).FilterPropertyId == 10415))
		    {
				var clause = filterBase.ToString();
		        // Empty clauses are skipped, so filters giving "A=1", "" and "B=2" produce "A=1
		        // AND B=2". When no clause is left at all, the method returns null.
		        if (clause.IsNullOrEmpty()) continue;
		        if (qs == null)
		        {
		            qs = new QueryString(clause);
		        }
		        else
		        {
		            qs.WhereClause = $"{qs.WhereClause}{_stringAnd}{clause}";
		        }
		    }
			return qs;
		}

	    public static QueryString AddQuickSearchFilter(IGroupedFilters filters, QueryString qs)
	    {
	        if (filters != null && !string.IsNullOrEmpty(filters.QuickSearchString))
	        {
                // Single quotes are doubled so the search text stays one quoted literal: a'b
                // becomes [QuickSearch] in ('a''b').
                var clause = $"[QuickSearch] in ('{filters.QuickSearchString.Replace("'", "''")}')";
	            if (qs == null)
	            {
	                qs = new QueryString(clause);
	            }
	            else
	            {
	                qs.WhereClause = $"{qs.WhereClause}{_stringAnd}{clause}";
	            }
	        }
	        return qs;
	    }
	}
}
