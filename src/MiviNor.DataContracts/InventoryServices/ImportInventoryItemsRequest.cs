/*
 * Import request made of a QueryContextFields context, the integer id of the target inventory, and
 * InventoryLineItem rows that each carry their own LineNumber.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.InventoryServices
{
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    public class ImportInventoryItemsRequest
    {
        [DataMember]
        public QueryContextFields QueryContext { get; set; }
        [DataMember]
        public int UserInventoryId { get; set; }
        [DataMember]
        public List<InventoryLineItem> Items { get; set; }
    }
}
