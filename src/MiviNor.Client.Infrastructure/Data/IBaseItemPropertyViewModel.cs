/*
 * Shared read-write string properties for an item: name, catalog number, grade and order number.
 */
namespace MiviNor.Client.Infrastructure.Data
{
    public interface IBaseItemPropertyViewModel
    {
        string Name { get; set; }
        string CatalogNumber { get; set; }
        string Grade { get; set; }
        string OrderNumber { get; set; }
    }
}
