/*
 * Serializable product record for a tool. It extends DatabaseObject with catalog, material and
 * grade identifiers, brand and source-brand data, inventory part numbers, spare parts, image file
 * names, parent node, status and capability flags. SpareParts is typed by interface, and the
 * KnownType attribute lets ToolProductSparePart instances travel in it.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(ToolProductSparePart))]
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ToolProductInfo : DatabaseObject, IToolProductInfo
    {
        [DataMember]
        public string MaterialNumber { get; set; }

        [DataMember]
        public string CatalogNumber { get; set; }

        [DataMember]
        public string CatalogNumberAlt { get; set; }

        [DataMember]
        public string Grade { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public Brand Brand { get; set; }

        [DataMember]
        public string OtherBrandDescription { get; set; }

        /// <summary>
        /// Nullable, unlike Brand, so a product can have no source brand; SourceObjectId is
        /// nullable for the same reason.
        /// </summary>
        [DataMember]
        public Brand? SourceBrand { get; set; }

        [DataMember]
        public string SourceBrandImageName { get; set; }

        [DataMember]
        public long? SourceObjectId { get; set; }

        [DataMember]
        public string McPartNumber { get; set; }

        [DataMember]
        public List<string> InventoryPartNumbers { get; set; }

        /// <summary>
        /// A separate string from InventoryPartNumbers; nothing here derives one from the other, so
        /// whoever builds the object must fill both.
        /// </summary>
        [DataMember]
        public string InventoryPartNumbersForDisplayOnly { get; set; }

        [DataMember]
        public IList<IToolProductSparePart> SpareParts { get; set; }

        [DataMember]
        public string ToolProductImageFileName { get; set; }

        [DataMember]
        public string SparePartImageFileName { get; set; }

        [DataMember]
        public long ParentNodeId { get; set; }

        /// <summary>
        /// IsSparePart and IsCustomTool are nullable, so an unset flag is distinct from false.
        /// </summary>
        [DataMember]
        public bool? IsSparePart { get; set; }

        [DataMember]
        public bool? IsCustomTool { get; set; }

        [DataMember]
        public ToolStatus Status { get; set; }

        [DataMember]
        public bool SupportsMachineAdapterAdvisor { get; set; }

        [DataMember]
        public bool CanBePurchased { get; set; }
    }
}
