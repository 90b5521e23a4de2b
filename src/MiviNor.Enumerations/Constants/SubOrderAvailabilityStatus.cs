/*
 * Names the outcomes of a sub-order availability check, with Undefined as value 0.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum SubOrderAvailabilityStatus
    {
        Undefined = 0,
        Success = 1,
        ItemsMissingPrice = 2,
        Failed = 3,
    }
}
