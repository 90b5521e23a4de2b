/*
 * A plain data holder for one spare part of a tool product: identifiers, description, inventory
 * part numbers, quantity, image, status, whether it is included, an optional replacement material
 * number and whether it can be purchased. Every property is freely settable and nothing is
 * checked.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using System.Collections.Generic;

namespace MiviNor.Data
{
    public class ToolProductSparePart : IToolProductSparePart
    {
        public string MaterialNumber { get; set; }
        public string CatalogNumber { get; set; }
        public string CatalogNumberAlt { get; set; }
        public string Description { get; set; }
        public string McPartNumber { get; set; }
        public List<string> InventoryPartNumbers { get; set; }
        public int Quantity { get; set; }
        public string ImageFileName { get; set; }
        public long ObjectId { get; set; }
        public bool IsIncluded { get; set; }
        public string ReplacementMaterialNumber { get; set; }
        public ToolStatus ToolStatus { get; set; }
        public bool CanBePurchased { get; set; }
    }
}
