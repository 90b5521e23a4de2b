/*
 * Carries a map from related-items group keys to item listings, together with whether insert
 * ranking is supported and which property ids must be present as filters for ranking to apply.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.DataContractsInterface;
    using MiviNor.Enumerations.Constants;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The KnownType entries let the serializer rebuild the interface-typed dictionary keys and
    /// values as RelatedItemsGroupKey and ItemsInformation.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(RelatedItemsGroupKey))]
    [KnownType(typeof(ItemsInformation))]
    public class ConnectableItemsGroupInformation : IConnectableItemsGroupInformation
    {
        #region IConnectableItemsGroupInformation members

        [DataMember]
        public Dictionary<IRelatedItemsGroupKey, IItemsInformation> ConnectableItems { get; set; }

        [DataMember]
        public bool SupportInsertRanking { get; set; }

        [DataMember]
        public List<PropId> MandatoryFiltersToSupportRanking { get; set; }

        #endregion
    }
}
