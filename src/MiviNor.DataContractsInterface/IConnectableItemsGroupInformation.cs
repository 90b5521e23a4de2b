/*
 * Connectable items grouped by related-items key, with a flag for whether insert ranking is
 * supported and the filter properties that ranking requires.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface
{
    public interface IConnectableItemsGroupInformation
    {
        Dictionary<IRelatedItemsGroupKey, IItemsInformation> ConnectableItems { get; set; }
        bool SupportInsertRanking { get; set; }
        List<PropId> MandatoryFiltersToSupportRanking { get; set; }
    }
}
