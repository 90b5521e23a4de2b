/*
 * A list of editable items plus the order numbers reported as unknown.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.McPropertyEdit
{
    public interface ZalveRoEditInfo
    {
        List<ZalveRoEditItemInfo> ItemInfos { get; }
        List<string> UnknownOrderNumbers { get; }
    }
}
