/*
 * Describes an item with a read-only Brand and a settable long ID.
 */
using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IBrandedItem
    {
        Brand Brand { get; }
        long ID { get; set; }
    }
}
