using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Base for FeatureTreeNode; adds only a sequence count to DatabaseObject.
    /// </summary>
    [DataContract(Namespace = @"MiviNor.DataContracts")]
    public class FeatureTreeNodeSequenceCount : DatabaseObject, IFeatureTreeNodeSequenceCount
    {
        [DataMember]
        public int SequenceCount { get; set; }
    }
}
