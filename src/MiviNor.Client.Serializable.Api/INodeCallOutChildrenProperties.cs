using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;

namespace MiviNor.Client.Serializable.Api
{
    /// <summary>
    /// Read-only view of everything a product-tree node shows in its call-out panel; only
    /// ProductImagePropertyValues and InformationBullets can be replaced through this interface.
    /// </summary>
    public interface INodeCallOutChildrenProperties
    {
        /// <summary>
        /// Name of the module node.
        /// </summary>
        string ModuleNodeName { get; }

        /// <summary>
        /// Dictionary of PropertyValues, with ItemBase as the key and another Dictionary of ViewableProperty column and Value as the Value for the outer Dictionary.
        /// </summary>
        IDictionary<ItemBase, Dictionary<PropId, string>> PropertiesValues { get; }

        /// <summary>
        /// Dictionary of extended typed properties, keyed by PropId.
        /// </summary>
        IDictionary<PropId, ITypedPropertyExt> PropertiesExt { get; }

        /// <summary>
        /// A KeyValuePair of Property Values with the Value as the name of the dropdown and the number of products in the related tool library as the Key.
        /// </summary>
        IList<KeyValuePair<string, int>> ProductBrandValues { get; }


        /// <summary>
        /// Dictionary of products Ids and a Dictionary of Property Values for said product, where the outer key is product Id and the inner dictionary is the propertyId and their values. Used to populate images in prod table.
        /// </summary>
        IDictionary<long, Dictionary<PropId, string>> ProductImagePropertyValues { get; set; }

        /// <summary>
        /// Product Ids grouped by the flag that applies to them.
        /// </summary>
        Dictionary<ProductFlag, List<long>> ProductsToFlag { get; }


        /// <summary>
        /// List of KeyValuePairs, where the KeyValuePair's Key is the dropdown value and the KeyValuePair's Value is the ProductId. Used to populate a
        /// dropdown of all products in the application node.
        /// </summary>
        IList<KeyValuePair<string, int>> ApplicationPropertiesValues { get; }

        /// <summary>
        /// List of footnotes used for property table footnotes.
        /// </summary>
        IList<string> Footnotes { get; }

        /// <summary>
        /// Dictionary of names of property columns, with the PropId of said property as key and the name as value.
        /// </summary>
        IDictionary<PropId, string> PropertyNames { get; }

        /// <summary>
        /// Dictionary of tootips, with the key as propertyId, and Value as the tooltip.
        /// </summary>
        IDictionary<PropId, string> PropertyToolTips { get; }

        /// <summary>
        /// Bullets for information panel
        /// </summary>
        IList<string> InformationBullets { get; set; }

        /// <summary>
        /// Dictionary of selected customer Ids and the part number information for those customers
        /// </summary>
        IDictionary<long, ICustomerPartNumbersInfo> CustomerPartNumbers { get; }

        /// <summary>
        ///  Identifies a list of products as being in the inventory
        /// </summary>
        IList<long> ProductsInInventory { get; }

        /// <summary>
        ///  The corresponding tool library type that is the publishing target.
        /// </summary>
        ToolLibraryType TargetLibraryType { get; }

        /// <summary>
        /// Mapping of viewable properties from user workspace to the property they will represent after publishing. 
        /// </summary>
        Dictionary<PropId, PropId> PublisherPropertyMapping { get; }


        /// <summary>
        /// List of additional documents for the node
        /// </summary>
        IList<IAdditionalDocument> AdditionalDocuments { get; }
    }
}
