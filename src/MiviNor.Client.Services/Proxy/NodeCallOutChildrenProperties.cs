/*
 * Bundles the property data that describes the children of a call-out node: values per item,
 * extended property definitions, names and tooltips, brand and application values, footnotes,
 * flags, customer part numbers, inventory IDs and documents. The constructor only stores the
 * references it is given, so the collections stay shared with the caller. InformationBullets is
 * the one member created here. The members without a setter can be assigned only in that
 * constructor. Several properties keep a public setter for later changes.
 */
using System.Collections.Generic;

using MiviNor.Client.Serializable.Api;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;

namespace MiviNor.Client.Services.Proxy
{
    public class NodeCallOutChildrenProperties : INodeCallOutChildrenProperties
    {
        #region Instance Members
        public string ModuleNodeName { get; private set; }

        public IDictionary<ItemBase, Dictionary<PropId, string>> PropertiesValues { get; private set; }
        /// <summary>
        /// Get-only auto-property: it is fixed at construction, though the dictionary it refers to
        /// can still be changed.
        /// </summary>
        public IDictionary<PropId, ITypedPropertyExt> PropertiesExt { get; }

        public IList<KeyValuePair<string, int>> ProductBrandValues { get; private set; }

        /// <summary>
        /// Key: ProductId, Value: Properties, only available for product images and product icons
        /// </summary>
        public IDictionary<long, Dictionary<PropId, string>> ProductImagePropertyValues { get; set; }
        /// <summary>
        /// Maps each flag to the product IDs that carry it. The whole map is assigned only in the
        /// constructor.
        /// </summary>
        public Dictionary<ProductFlag, List<long>> ProductsToFlag { get; }
        public IList<KeyValuePair<string, int>> ApplicationPropertiesValues { get; private set; }
        public IList<string> Footnotes { get; private set; }
        public IList<string> InformationBullets { get; set; }
        public IDictionary<PropId, string> PropertyNames { get; private set; }
        public IDictionary<PropId, string> PropertyToolTips { get; private set; }
        /// <summary>
        /// Null when the caller omits the optional argument.
        /// </summary>
        public IList<IAdditionalDocument> AdditionalDocuments { get; }

        public IDictionary<long, ICustomerPartNumbersInfo> CustomerPartNumbers { get; set; }

        /// <summary>
        /// All product Ids data which are in client inventory
        /// </summary>
        public IList<long> ProductsInInventory { get; set; }

        /// <summary>
        /// Null unless the caller passes a mapping.
        /// </summary>
        public Dictionary<PropId, PropId> PublisherPropertyMapping { get; }
        /// <summary>
        /// Standard when the constructor argument is omitted.
        /// </summary>
        public ToolLibraryType TargetLibraryType { get; private set; }
        #endregion

        #region Constructor

        public NodeCallOutChildrenProperties(IDictionary<ItemBase, Dictionary<PropId, string>> propertyDictionary, 
                                             IDictionary<PropId, ITypedPropertyExt> propertiesExt,
                                             IList<KeyValuePair<string, int>> productBrandValuesList, 
                                             IList<KeyValuePair<string, int>> applicationPropertiesList, 
                                             IList<string> footnotes,
                                             IDictionary<PropId, string> propertyNames, 
                                             IDictionary<PropId, string> propertyToolTips, 
                                             string moduleNodeName,
                                             Dictionary<ProductFlag, List<long>> productsToFlag,
                                             IDictionary<long, ICustomerPartNumbersInfo> customerPartNumbers,
                                             IList<long> productsInInventory,
                                             ToolLibraryType targeLibraryType = ToolLibraryType.Standard, 
                                             Dictionary<PropId, PropId> publisherPropertyMapping = null, 
                                             IList<IAdditionalDocument> additionalDocuments = null)
        {
            // Each assignment keeps the caller's object rather than a copy, and a null argument
            // leaves the matching property null.
            PropertiesValues = propertyDictionary;
            PropertiesExt = propertiesExt;
            ProductBrandValues = productBrandValuesList;
            ApplicationPropertiesValues = applicationPropertiesList;
            Footnotes = footnotes;
            PropertyNames = propertyNames;
            PropertyToolTips = propertyToolTips;
            ModuleNodeName = moduleNodeName;
            ProductsToFlag = productsToFlag;
            // InformationBullets is not taken from an argument. It always starts as an empty list,
            // so callers can add bullets without a null check.
            InformationBullets = new List<string>();
            CustomerPartNumbers = customerPartNumbers;
            ProductsInInventory = productsInInventory;
            TargetLibraryType = targeLibraryType;
            PublisherPropertyMapping = publisherPropertyMapping;
            AdditionalDocuments = additionalDocuments;
        }

        #endregion
    }
}
