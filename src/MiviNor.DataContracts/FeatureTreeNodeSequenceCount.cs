/*
 * Adds a serializable sequence count to DatabaseObject and is the base class of FeatureTreeNode.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.DataContractsInterface;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class FeatureTreeNodeSequenceCount : DatabaseObject, IFeatureTreeNodeSequenceCount
    {
        #region IFeatureTreeNodeSequenceCount members

        [DataMember]
        public int SequenceCount { get; set; }

        #endregion IFeatureTreeNodeSequenceCount members
    }
}
