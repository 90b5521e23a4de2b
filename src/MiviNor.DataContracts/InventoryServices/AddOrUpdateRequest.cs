/*
 * Request contract carrying a query context and a list of inventories. The KnownType attributes
 * let the data contract serializer resolve the concrete classes behind the interface-typed
 * members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.InventoryServices;

namespace MiviNor.DataContracts.InventoryServices
{
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    [KnownType(typeof(QueryContextFields))]
    [KnownType(typeof(InventoryInfo))]
    public class AddOrUpdateRequest : IAddOrUpdateRequest
    {
        [DataMember]
        public IQueryContextFields QueryContext { get; set; }
        [DataMember]
        public List<IInventoryInfo> Inventories { get; set; }
    }
}
