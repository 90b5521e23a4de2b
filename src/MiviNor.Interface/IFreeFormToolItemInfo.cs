/*
 * Mutable free-form tool entry: material number, brand, text for another brand, and a quantity.
 */
using MiviNor.Enumerations.Enum;

namespace MiviNor.Interface
{
    public interface IFreeFormToolItemInfo
    {
        string MaterialNumber { get; set; }

        Brand Brand { get; set; }

        string OtherBrandText { get; set; }

        int Quantity { get; set; }
    }
}
