/*
 * Request for the item counts of one tree node, with flags for rolling up and for ignoring the
 * cache, plus query fields and a filter context.
 */
using MiviNor.DataContracts.Filters;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ListTreeNodeCountsContext
    {
        /// <summary>
        /// NodeId, DoRollup and IgnoreCache are public fields rather than properties, but they are
        /// data members just the same.
        /// </summary>
        [DataMember]
        public long NodeId;
        
        [DataMember]
        public bool DoRollup;

        [DataMember]
        public bool IgnoreCache;

        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }

        [DataMember]
        public ClientFilterContext FilterContext { get; set; }        
    }
}
