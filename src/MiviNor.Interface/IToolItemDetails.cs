/*
 * Groups the catalog number, grade and order number of a tool item as property values.
 */
using MiviNor.DataContractsInterface;

namespace MiviNor.Interface
{
    public interface IToolItemDetails
    {
        IObjectPropertyValue CatalogNumber { get; }
        IObjectPropertyValue Grade { get; }
        IObjectPropertyValue OrderNumber { get; }
    }
}
