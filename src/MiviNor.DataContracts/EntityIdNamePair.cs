/*
 * Pairs a 64-bit entity id with its name; FeatureTreeNode uses it for its property-id and callout
 * pairs.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.DataContractsInterface;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class EntityIdNamePair : IEntityIdNamePair
    {
        #region IEntityIdNamePair members

        [DataMember]
        public long EntityId { get; set; }

        [DataMember]
        public string EntityName { get; set; }

        #endregion IEntityIdNamePair members
    }
}
