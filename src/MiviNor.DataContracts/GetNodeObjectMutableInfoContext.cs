/*
 * Describes a request scoped to one node, with optional tool item ids and a client query string,
 * and copies its query fields into a concrete QueryContextFields for serialization.
 */
using MiviNor.DataContractsInterface;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class GetNodeObjectMutableInfoContext
    {
        /// <summary>
        /// Null toolItemIds stays null. Runs only on the sending side.
        /// </summary>
        public GetNodeObjectMutableInfoContext(IQueryContextFields queryContext, long nodeId, List<long> toolItemIds, string clientQuery)
        {
            // Copying into the concrete class keeps the caller's own object out of the serialized
            // member.
            QueryContextFields = new QueryContextFields(queryContext);
            // The nodeId argument is stored under the name WithinNodeId.
            WithinNodeId = nodeId;
            ToolItemIds = toolItemIds;
            // clientQuery is kept as QueryString without trimming or checks.
            QueryString = clientQuery;
        }

        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }

        [DataMember]
        public long WithinNodeId { get; set; }

        [DataMember]
        public List<long> ToolItemIds { get; set; }

        [DataMember]
        public string QueryString { get; set; }
    }
}
