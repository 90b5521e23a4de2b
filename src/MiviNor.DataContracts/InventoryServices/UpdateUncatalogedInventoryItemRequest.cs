using System.Runtime.Serialization;

namespace MiviNor.DataContracts.InventoryServices
{
    /// <summary>
    /// An item not in the catalog carries its own description, catalog number and grade.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    public class UpdateUncatalogedInventoryItemRequest
    {
        [DataMember]
        public InventoryItemInfo Item { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string CatalogNumber { get; set; }

        [DataMember]
        public string Grade { get; set; }
    }
}
