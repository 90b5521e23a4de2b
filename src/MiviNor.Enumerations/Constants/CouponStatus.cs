/*
 * Lists coupon check results; Undefined at zero is distinct from InvalidCode.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum CouponStatus
    {
        Undefined = 0,
        InvalidCode = 1,
        Valid = 2,
        Expired = 3,
        AlreadyUsed = 4,
    }
}
