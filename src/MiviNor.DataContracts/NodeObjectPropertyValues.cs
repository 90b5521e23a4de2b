/*
 * Carries one node's property data across a DataContract serializer boundary. The four
 * PropId-keyed collections live in private int-keyed fields, and those fields are what gets
 * serialized. Their public wrappers convert between int and PropId on every get and set, so
 * callers see enum keys while the stream holds plain integers. Every other member is serialized as
 * declared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using System.Runtime.Serialization;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// KnownType lets the serializer resolve the concrete classes behind interface-typed members
    /// such as ObjectPropertyValues, CustomerPartNumbers and AdditionalDocuments.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof (ObjectPropertyValue))]
    [KnownType(typeof (GradeMaterialGroupInfo))]
    [KnownType(typeof (CustomerPartNumbersInfo))]
    [KnownType(typeof (TypedPropertyExt))]
    [KnownType(typeof (AdditionalDocument))]
    [KnownType(typeof (NodeMcTypeInfo))]
    public class NodeObjectPropertyValues : INodeObjectPropertyValues
    {
        /// <summary>
        /// Private, yet serialized because DataMember works on fields of any access; the Properties
        /// wrapper has no DataMember and is never written itself.
        /// </summary>
        [DataMember]
        private List<int> _properties;

        [DataMember]
        private Dictionary<int, ITypedPropertyExt> _propertiesExt;

        [DataMember]
        private Dictionary<int, string> _propertyCallouts;

        [DataMember]
        private Dictionary<int, string> _propertyToolTips;

        [DataMember]
        public long NodeId { get; set; }

        [DataMember]
        public string NodeName { get; set; }

        [DataMember]
        public List<INodeMcTypeInfo> NodeMcTypes { get; set; }

        public IList<PropId> Properties
        {
            // Builds a new read-only list on each call, so Add on the result throws
            // NotSupportedException and nothing reaches _properties; a null field makes Select
            // throw ArgumentNullException.
            get { return _properties.Select(p => (PropId)p).ToList().AsReadOnly(); }
            // To change the stored ids, assign a whole new list.
            set { _properties = value.Select(p => (int)p).ToList(); }
        }

        public Dictionary<PropId, ITypedPropertyExt> PropertiesExt
        {
            // Returns a fresh copy, so edits to it are lost. The enum cast is one-to-one, so
            // ToDictionary meets no duplicate keys, and an int with no named PropId value still
            // round-trips unchanged.
            get { return _propertiesExt.ToDictionary(p => (PropId)p.Key, p => p.Value); }
            set { _propertiesExt = value.ToDictionary(p => (int)p.Key, p => p.Value); }
        }

        public Dictionary<PropId, string> PropertyCallouts
        {
            get { return _propertyCallouts.ToDictionary(p => (PropId)p.Key, p => p.Value); }
            set { _propertyCallouts = value.ToDictionary(p => (int)p.Key, p => p.Value); }
        }

        public Dictionary<PropId, string> PropertyToolTips
        {
            get { return _propertyToolTips.ToDictionary(p => (PropId)p.Key, p => p.Value); }
            set { _propertyToolTips = value.ToDictionary(p => (int)p.Key, p => p.Value); }
        }

        [DataMember]
        public List<IObjectPropertyValue> ObjectPropertyValues { get; set; }

        [DataMember]
        public List<IObjectPropertyValue> ProductImagePropertyValues { get; set; }

        [DataMember]
        public List<string> ModuleArtTools { get; set; }

        [DataMember]
        public IList<KeyValuePair<string, int>> Applications { get; set; }

        [DataMember]
        public List<IGradeMaterialGroupInfo> GradeMaterialGroupInfo { get; set; }

        [DataMember] 
        public List<string> Footnotes { get; set; }

        [DataMember] 
        public ToolLibraryType TargetLibraryType { get; set; }

        [DataMember] 
        public Dictionary<ProductFlag, List<Int64>> ProductsToFlag { get; set; }

        [DataMember]
        public Dictionary<long, ICustomerPartNumbersInfo> CustomerPartNumbers { get; set; }
        
        [DataMember]
        public List<long> ProductsInInventory { get; set; }

        [DataMember]
        public IList<KeyValuePair<string, int>> ProductBrands { get; set; }

        [DataMember]
        public Dictionary<PropId, PropId> PublisherPropertyMapping { get; set; }

        [DataMember]
        public IList<IAdditionalDocument> AdditionalDocuments { get; set; }

        [DataMember]
        public Dictionary<long, List<string>> ProductDescriptionBullets { get; set; }

        [DataMember]
        public bool IsRestrictedInfo { get; set; }

        [DataMember]
        public List<long> CanBePurchased { get; set; }
    }
}
