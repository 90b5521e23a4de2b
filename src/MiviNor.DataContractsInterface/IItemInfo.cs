/*
 * Read-only view of one item: brand, replacement flag, id, image, tool status, parent node,
 * product info and quantity. Activity stamps and sort order come from its base interfaces.
 */
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContractsInterface
{
    public interface IItemInfo : IActivityInfo, ISortOrder
    {
        Brand Brand { get; }
        string OtherBrandDescription { get; }
        bool HasReplacement { get; }
        long Id { get; }
        string ImageName { get; }
        ToolStatus ToolStatus { get; }
        long ParentNodeId { get; }
        IToolProductInfo ProductInfo { get; }
        int Quantity { get; }
    }
}
