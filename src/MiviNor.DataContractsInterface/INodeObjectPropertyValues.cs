/*
 * Property data for one node: its id and name, type info, and the property list with extended
 * types, callouts and tool tips keyed by PropId. It also carries raw and image property values,
 * applications, grades, footnotes, the target library type, flagged products, brands, customer
 * part numbers, inventory, documents and description bullets.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContractsInterface
{
    public interface INodeObjectPropertyValues
    {
        long NodeId { get; set; }

        string NodeName { get; set; }

        /// <summary>
        /// NodeMcTypes and PublisherPropertyMapping are get-only, so through this interface they
        /// can be mutated but not replaced.
        /// </summary>
        List<INodeMcTypeInfo> NodeMcTypes { get; }

        IList<PropId> Properties { get; set; }

        Dictionary<PropId, ITypedPropertyExt> PropertiesExt { get; set; }

        Dictionary<PropId, string> PropertyCallouts { get; set; }

        Dictionary<PropId, string> PropertyToolTips { get; set; }

        List<IObjectPropertyValue> ObjectPropertyValues { get; set; }

        List<IObjectPropertyValue> ProductImagePropertyValues { get; set; }

        IList<KeyValuePair<string, int>> Applications { get; set; }

        List<IGradeMaterialGroupInfo> GradeMaterialGroupInfo { get; set; }

        List<string> Footnotes { get; set; }
        ToolLibraryType TargetLibraryType { get; set; }

        Dictionary<ProductFlag, List<long>> ProductsToFlag { get; set; }

        IList<KeyValuePair<string, int>> ProductBrands { get; set; }

        Dictionary<PropId, PropId> PublisherPropertyMapping { get; }

        /// <summary>
        /// Same names and types as INodeObjectMutableInfo, though this interface doesn't extend it.
        /// </summary>
        Dictionary<long, ICustomerPartNumbersInfo> CustomerPartNumbers { get; set; }

        List<long> ProductsInInventory { get; set; }

        IList<IAdditionalDocument> AdditionalDocuments { get; set; }

        Dictionary<long, List<string>> ProductDescriptionBullets { get; set; }
    }
}
