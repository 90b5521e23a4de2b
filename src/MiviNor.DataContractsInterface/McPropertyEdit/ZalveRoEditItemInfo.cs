/*
 * One editable item: object id, order and catalog numbers, Mc type strings and edit info for each
 * property.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.McPropertyEdit
{
    public interface ZalveRoEditItemInfo
    {
        long ObjectId { get; }
        string OrderNumber { get; }
        string CatalogNumber { get; }
        List<string> McTypes { get; }
        List<ZalveRoEditPropInfo> PropInfos { get; }
    }
}
