/*
 * Pairs an image id with a list of child detail strings.
 */
using System.Collections.Generic;

namespace MiviNor.Interface.ApplicationData
{
    public interface ITreeNodeDetail
    {
        long ImageId { get; }
        List<string> TreeNodeChildDetailList { get; }
    }
}
