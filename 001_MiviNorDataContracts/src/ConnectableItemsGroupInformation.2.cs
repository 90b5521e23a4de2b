using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// The KnownType entries let the serializer resolve the concrete classes behind the
    /// interface-typed dictionary keys and values.
    /// </summary>
    [DataContract(Namespace = @"MiviNor.DataContracts")]
    [KnownType(typeof(RelatedItemsGroupKey))]
    [KnownType(typeof(ItemsInformation))]
    public class ConnectableItemsGroupInformation : IConnectableItemsGroupInformation
    {
        /// <summary>
        /// The keys are interface instances, so key lookups depend on how RelatedItemsGroupKey
        /// compares for equality.
        /// </summary>
        [DataMember]
        public Dictionary<IRelatedItemsGroupKey, IItemsInformation> ConnectableItems { get; set; }
        [DataMember]
        public bool SupportInsertRanking { get; set; }
        /// <summary>
        /// These filters are sent alongside SupportInsertRanking.
        /// </summary>
        [DataMember]
        public List<PropId> MandatoryFiltersToSupportRanking { get; set; }
    }
}
