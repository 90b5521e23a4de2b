/*
 * Result payload that pairs an InventoryOperationResult with an item. The KnownType attribute lets
 * the serializer send an InventoryItemInfo through the interface-typed property.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.InventoryServices
{
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    [KnownType(typeof(InventoryItemInfo))]
    public class AddInventoryItemResult : IAddInventoryItemResult
    {
        [DataMember]
        public InventoryOperationResult OperationResult { get; set; }
        [DataMember]
        public IInventoryItemInfo InventoryItemInfo { get; set; }
    }
}
