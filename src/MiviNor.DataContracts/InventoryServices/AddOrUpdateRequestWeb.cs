/*
 * Web request that holds a QueryContextFields context and a list of InventoryInfoWeb records, so
 * several inventories travel in one call.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.InventoryServices
{
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    public class AddOrUpdateRequestWeb
    {
        [DataMember]
        public QueryContextFields QueryContext { get; set; }
        [DataMember]
        public List<InventoryInfoWeb> Inventories { get; set; }
    }
}
