/*
 * A tree leaf that also exposes a read-only related items group.
 */
using MiviNor.Interface.Provider;

namespace MiviNor.Interface.ApplicationData
{
    public interface IRelatedInsertAboveItemsLeafSourceInfo : ITreeItemsLeafSourceInfo
    {
        IRelatedItemsGroup RelatedItemsGroup { get; }
    }
}
