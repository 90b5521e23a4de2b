/*
 * Input naming one item to add by its numeric Id and Brand, with a customer part number string.
 */
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContractsInterface
{
    public interface IAddItemByIdContext
    {
        long Id { get; set; }
        Brand Brand { get; set; }
        string CustomerPartNumberForDisplayOnly { get; set; }
    }
}
