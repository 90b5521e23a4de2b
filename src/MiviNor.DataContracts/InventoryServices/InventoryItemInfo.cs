/*
 * Defines the inventory item contract sent where IInventoryItemInfo is expected. It extends
 * InventoryItemInfoBase with identifier, catalog, quantity, status and placement fields, and every
 * member declared here is a data member.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.InventoryServices;

namespace MiviNor.DataContracts.InventoryServices
{
    /// <summary>
    /// Adds database and order identifiers to the base item. It is sent wherever IInventoryItemInfo
    /// is expected.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    public class InventoryItemInfo : InventoryItemInfoBase, IInventoryItemInfo
    {
        [DataMember]
        public string DatabaseId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember] public string Grade { get; set; }
        [DataMember] public string CatalogNumber { get; set; }
        [DataMember] public string Description { get; set; }
        /// <summary>
        /// Nullable, so a message can leave the quantity unspecified instead of sending zero.
        /// </summary>
        [DataMember] public int? Quantity { get; set; }
        [DataMember] public string InventoryName { get; set; }
        [DataMember] public bool IsInCatalog { get; set; }
        /// <summary>
        /// Enum-typed data members are written by enum member name under the default data contract
        /// rules, unlike the short-backed type field in InventorySystemInfo.
        /// </summary>
        [DataMember] public Enumerations.Constants.ToolStatus Status { get; set; }
        [DataMember] public long ParentNodeId { get; set; }
        [DataMember] public string ImageName { get; set; }
        [DataMember] public Enumerations.User.ToolLibraryType TargetLibraryType { get; set; }
        [DataMember] public int InventoryItemId { get; set; }
        [DataMember] public string InventoryPartId { get; set; }
    }
}
