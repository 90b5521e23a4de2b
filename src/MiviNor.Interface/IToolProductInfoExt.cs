using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Interface
{
    /// <summary>
    /// A tool product wrapped for the tool library, with inventory and brand data added.
    /// </summary>
    public interface IToolProductInfoExt
    {
        IToolProductInfo ToolProductInfoSource { get; }
        long ObjectId { get; }
        string MaterialNumber { get; }
        string CatalogNumber { get; }
        string Grade { get; }
        string Description { get; }
        Brand Brand { get; }
        /// <summary>
        /// SourceBrand can differ from Brand; its image name is exposed separately.
        /// </summary>
        Brand SourceBrand { get; }
        string SourceBrandImageName { get; }
        List<string> InventoryPartNumbers { get; }
        /// <summary>
        /// Inventory part numbers joined for display only; use InventoryPartNumbers for logic.
        /// </summary>
        string InventoryPartNumbersForDisplayOnly { get; }
        string McPartNumber { get; set; }
        IList<IToolProductSparePart> SpareParts { get; }
        string SparePartImageFileName { get; }
        long ParentNodeId { get; }
        /// <summary>
        /// Null when it is not known whether the item is a spare part.
        /// </summary>
        bool? IsSparePart { get; }

        string ImageName { get; set; }

        bool IsCustomTool { get; }

        /// <summary>
        /// Returns the status of the tool for display to the user.
        /// </summary>
        ToolStatus ToolStatus { get; }

        /// <summary>
        /// Indicates if the product information support searching for machine/adapter.
        /// </summary>
        bool SupportsMachineAdapterAdvisor { get; }

        /// <summary>
        /// Gets the origin sources. Can contain multiple things at the same time.
        /// </summary>
        List<ToolLibraryItemSource> ItemOriginSources { get; }
    }
}
