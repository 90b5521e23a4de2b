/*
 * Lists payment charge statuses, with Undefined as the zero default.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum McPaymentChargeStatus
    {
        Undefined = 0,
        Success = 1,
        Failed = 2,
        Pending = 3,
    }
}
