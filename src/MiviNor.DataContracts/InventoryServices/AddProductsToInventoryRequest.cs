/*
 * Request that names a target inventory by its integer id and lists the ToolProductInfo entries
 * that go with it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.InventoryServices
{
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    public class AddProductsToInventoryRequest
    {
        [DataMember]
        public int UserInventoryId { get; set; }
        [DataMember]
        public List<ToolProductInfo> ProductInfos { get; set; }
    }
}
