/*
 * Serializable record that inherits ObjectId and describes a part by material, catalog and
 * alternate catalog numbers, inventory part numbers, quantity, image file, tool status and flags
 * for inclusion and purchase.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ToolProductSparePart : DatabaseObject, IToolProductSparePart
    {
        [DataMember]
        public string MaterialNumber { get; set; }

        [DataMember]
        public string CatalogNumber { get; set; }

        [DataMember]
        public string CatalogNumberAlt { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string McPartNumber { get; set; }

        /// <summary>
        /// No default list is created here, so this stays null when the sender leaves it unset.
        /// </summary>
        [DataMember]
        public List<string> InventoryPartNumbers { get; set; }

        [DataMember]
        public int Quantity { get; set; }

        [DataMember]
        public string ImageFileName { get; set; }

        [DataMember]
        public bool IsIncluded { get; set; }

        [DataMember]
        public string ReplacementMaterialNumber { get; set; }

        [DataMember]
        public ToolStatus ToolStatus { get; set; }

        [DataMember]
        public bool CanBePurchased { get; set; }
    }

}
