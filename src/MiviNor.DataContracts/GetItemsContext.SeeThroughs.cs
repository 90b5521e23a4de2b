/*
 * Adds a constructor to the partial GetItemsContext that sets its query, filter and assembly
 * options in one call. It also adds the serialized flag that limits the query string to
 * see-throughs. GetReplacementItemsContext chains to this constructor.
 */
#region

using System.Runtime.Serialization;
using MiviNor.DataContracts.Filters;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;

#endregion

namespace MiviNor.DataContracts
{
    public partial class GetItemsContext
    {
        #region Construction and Destruction

        public GetItemsContext(
            IQueryContextFields queryContextFields,
            ClientFilterContext filterContext,
            FilterMergeMode filterMergeMode,
            AssemblyItemGroup? assemblyItemGroupOpt = null,
            bool limitQueryStringToSeeThroughs = false,
            bool requestAllFilterValuesAndCounts = true,
            int? assemblyToolItemPort = null)
        {
            // Each call builds a new QueryContextFields from the incoming interface, so the stored
            // value is the concrete type and not the caller's object.
            QueryContextFields = new QueryContextFields(queryContextFields);
            FilterContext = filterContext;
            FilterMergeMode = filterMergeMode;
            AssemblyItemGroupOpt = assemblyItemGroupOpt;
            LimitQueryStringToSeeThroughs = limitQueryStringToSeeThroughs;
            RequestAllFilterValuesAndCounts = requestAllFilterValuesAndCounts;
            // The port is narrowed from int to short; null stays null, and only values within the
            // short range keep their number.
            AssemblyToolItemPort = (short?)assemblyToolItemPort;
        }
        [DataMember]
        public bool LimitQueryStringToSeeThroughs { get; set; }

        #endregion
    }
}
