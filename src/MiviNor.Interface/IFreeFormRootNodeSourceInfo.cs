/*
 * Tree items node source info that also exposes a free-form related items group.
 */
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Interface
{
    public interface IFreeFormRootNodeSourceInfo : ITreeItemsNodeSourceInfo
    {
        IFreeFormRelatedItemsGroup FreeFormRelatedItemGroup { get; }
    }
}
