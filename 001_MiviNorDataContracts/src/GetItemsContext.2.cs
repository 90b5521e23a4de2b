#region

using System.Runtime.Serialization;
using MiviNor.DataContracts.Filters;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;

#endregion

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = Ns.MiviNorDataContracts)]
    public class GetItemsContext
    {
        #region Construction and Destruction

        /// <summary>
        /// The query fields are copied into a new QueryContextFields so the concrete type is what
        /// gets serialized, not the caller's interface implementation.
        /// </summary>
        public GetItemsContext(
            IQueryContextFields queryContextFields,
            ClientFilterContext filterContext,
            FilterMergeMode filterMergeMode,
            AssemblyItemGroup? assemblyItemGroupOpt = null,
            bool limitQueryStringToSeeThroughs = false,
            bool requestAllFilterValuesAndCounts = true,
            int? assemblyToolItemPort = null)
        {
            // Copying here means later changes to the caller's object do not reach this context.
            QueryContextFields = new QueryContextFields(queryContextFields);
            FilterContext = filterContext;
            FilterMergeMode = filterMergeMode;
            AssemblyItemGroupOpt = assemblyItemGroupOpt;
            LimitQueryStringToSeeThroughs = limitQueryStringToSeeThroughs;
            RequestAllFilterValuesAndCounts = requestAllFilterValuesAndCounts;
            AssemblyToolItemPort = assemblyToolItemPort;
        }

        #endregion

        #region Properties

        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }
        [DataMember]
        public FilterMergeMode FilterMergeMode { get; set; }
        /// <summary>
        /// Null means no assembly item group restriction was given.
        /// </summary>
        [DataMember]
        public AssemblyItemGroup? AssemblyItemGroupOpt { get; set; }
        [DataMember]
        public bool LimitQueryStringToSeeThroughs { get; set; }
        [DataMember]
        public ClientFilterContext FilterContext { get; set; }
        [DataMember]
        public bool RequestAllFilterValuesAndCounts { get; set; }
        /// <summary>
        /// Null when no assembly tool item port was specified.
        /// </summary>
        [DataMember]
        public int? AssemblyToolItemPort { get; set; }

        #endregion
    }
}
