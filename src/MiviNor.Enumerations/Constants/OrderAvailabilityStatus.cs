/*
 * Lists order availability results; Success is 1, and the zero default is Undefined.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum OrderAvailabilityStatus
    {
        Undefined = 0,
        Success = 1,
        SuborderMissingPrice = 2,
        OrderItemMissingPrice = 3,
    }
}
