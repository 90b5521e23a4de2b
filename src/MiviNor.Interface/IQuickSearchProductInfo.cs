/*
 * Read-only quick-search product record with id, ANSI and ISO catalog numbers, order number,
 * grade, customer part number, image, active and replacement flags, and its parent node.
 */
namespace MiviNor.Interface
{
    public interface IQuickSearchProductInfo
    {
        long Id { get; }
        string ANSICatalogNumber { get; }
        string ISOCatalogNumber { get; }
        string OrderNumber { get; }
        string Grade { get; }
        string CustomerPartNumber { get; }
        string ImageName { get; }
        bool IsActive { get; }
        bool HasReplacement { get; }
        IQuickSearchNodeInfo ParentInfo { get; }
    }
}
