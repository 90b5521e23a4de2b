/*
 * Describes one feature tree node by class name, description, image id, rule id and property-id
 * and callout pairs, on top of the sequence count and DatabaseObject members inherited through
 * FeatureTreeNodeSequenceCount.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.DataContractsInterface;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(EntityIdNamePair))]
    [KnownType(typeof(ObjectIdPair))]
    public class FeatureTreeNode : FeatureTreeNodeSequenceCount, IFeatureTreeNode
    {
        #region IFeatureTreeNode members

        [DataMember]
        public string FeatureClassName { get; set; }

        [DataMember]
        public string FeatureDescription { get; set; }

        [DataMember]
        public int FeatureImageId { get; set; }

        [DataMember]
        public int RuleId { get; set; }

        /// <summary>
        /// The collection is declared with an interface element type, so the EntityIdNamePair known
        /// type is what lets its elements round-trip.
        /// </summary>
        [DataMember]
        public IEnumerable<IEntityIdNamePair> PropertyIdCalloutPairs { get; set; }

        #endregion IFeatureTreeNode members
    }
}
