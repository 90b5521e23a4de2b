using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Property values for one node, with callouts, applications, grades and footnotes.
    /// </summary>
    [DataContract(Namespace = @"MiviNor.DataContracts")]
    [KnownType(typeof(ObjectPropertyValue))]
    [KnownType(typeof(GradeMaterialGroupInfo))]
    public class NodeObjectPropertyValues : INodeObjectPropertyValues
    {
        [DataMember]
        public long NodeId { get; set; }
        [DataMember]
        public string NodeName { get; set; }
        /// <summary>
        /// Stored as ints for the wire; Properties casts them to and from PropId.
        /// </summary>
        [DataMember]
        private List<int> _properties { get; set ; }
        /// <summary>
        /// The getter returns a fresh read-only copy on every read, so change the list only by
        /// assigning a whole new one.
        /// </summary>
        public IList<PropId> Properties
        {
            get { return _properties.Select(p => (PropId)p).ToList().AsReadOnly(); }
            set { _properties = value.Select(p => (int)p).ToList(); }
        }
        /// <summary>
        /// The keys are ints on the wire; PropertyCallouts converts them to and from PropId.
        /// </summary>
        [DataMember]
        private Dictionary<int, string> _propertyCallouts { get; set; }
        public Dictionary<PropId, string> PropertyCallouts
        {
            // Every read builds a new dictionary, so edits to the result are lost unless the whole
            // dictionary is assigned back.
            get { return _propertyCallouts.ToDictionary(p => (PropId)p.Key, p => p.Value); }
            set { _propertyCallouts = value.ToDictionary(p => (int)p.Key, p => p.Value); }
        }
        [DataMember]
        public List<IObjectPropertyValue> ObjectPropertyValues { get; set; }
        /// <summary>
        /// Name/number pairs. Duplicate names are allowed because this is a list, not a dictionary.
        /// </summary>
        [DataMember]
        public IList<KeyValuePair<string, int>> Applications { get; set; }
        [DataMember]
        public List<IGradeMaterialGroupInfo> GradeMaterialGroupInfo { get; set; }
        [DataMember]
        public List<string> Footnotes { get; set; }
        [DataMember]
        public ToolLibraryType TargetLibraryType { get; set; }
        [DataMember]
        public IList<KeyValuePair<string, int>> ProductBrands { get; set; }
    }
}
