/*
 * Builds a product view from a tool library item, copying most fields from the item's product info
 * and taking the image name and origin sources from the item itself. The source product info is
 * kept, and McPartNumber is the only property that writes back to it, so both stay in step when
 * that number changes. OrderNumber is simply the material number.
 */
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.ToolLibrary;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using System.Collections.Generic;

namespace MiviNor.Data
{
    public class ToolProductInfoExt : IToolProductInfoExt
    {
        public ToolProductInfoExt(IToolLibraryItemInfo toolLibraryItemInfo)
        {
            // Fails with a null reference if the item or its product info is null, since every
            // line below reads from them.
            IToolProductInfo source = toolLibraryItemInfo.ProductInfo;
            ToolProductInfoSource = source;
            ObjectId = source.ObjectId;
            MaterialNumber = source.MaterialNumber;
            CatalogNumber = source.CatalogNumber;
            Grade = source.Grade;
            SupportsMachineAdapterAdvisor = source.SupportsMachineAdapterAdvisor;
            Description = source.Description;
            Brand = source.Brand;
            // A missing source brand becomes the enum's default value.
            SourceBrand = source.SourceBrand.GetValueOrDefault();
            SourceBrandImageName = source.SourceBrandImageName;
            InventoryPartNumbers = source.InventoryPartNumbers;
            InventoryPartNumbersForDisplayOnly = source.InventoryPartNumbersForDisplayOnly;
            // Goes through the setter, so it also checks the source, though the value already
            // matches there and nothing is written back.
            McPartNumber = source.McPartNumber;
            ImageName = toolLibraryItemInfo.ImageName;
            SpareParts = source.SpareParts;
            SparePartImageFileName = source.SparePartImageFileName;
            ParentNodeId = source.ParentNodeId;
            IsSparePart = source.IsSparePart;
            ToolStatus = source.Status;
            ItemOriginSources = toolLibraryItemInfo.Sources;
            // A null IsCustomTool counts as false.
            IsCustomTool = source.IsCustomTool ==true;
        }

        private string _mcPartNumber;
       
        public IToolProductInfo ToolProductInfoSource { get; }
        public long ObjectId { get; private set; }

        public bool IsCustomTool { get; private set; }

        public string MaterialNumber { get; private set; }

        public string OrderNumber => MaterialNumber;

        public string CatalogNumber { get; private set; }

        public string Grade { get; private set; }

        public string Description { get; private set; }

        public Brand Brand { get; private set; }

        public Brand SourceBrand { get; private set; }

        public string SourceBrandImageName { get; }
        public List<string> InventoryPartNumbers { get; }
        public string InventoryPartNumbersForDisplayOnly { get; }
        /// <summary>
        /// Setting updates the local value and pushes it to the source product info when it
        /// differs, so readers of either see the same number.
        /// </summary>
        public string McPartNumber
        {
            get => _mcPartNumber;
            set
            {
                if (_mcPartNumber != value)
                {
                    _mcPartNumber = value;
                }
                if (ToolProductInfoSource.McPartNumber != value)
                {
                    ToolProductInfoSource.McPartNumber = value;
                }
            }
        }
        public IList<IToolProductSparePart> SpareParts { get; private set; }

        public string SparePartImageFileName { get; private set; }

        public long ParentNodeId { get; private set; }

        public bool? IsSparePart { get; private set; }

        public string ImageName { get; set; }
        public ToolStatus ToolStatus { get; private set; }
        public bool SupportsMachineAdapterAdvisor { get; private set; }
        public List<ToolLibraryItemSource> ItemOriginSources { get; }
    }
}
