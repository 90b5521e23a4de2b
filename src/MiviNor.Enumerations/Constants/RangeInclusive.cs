/*
 * Names which ends of a range are inclusive; Undefined is -1, so an uninitialised field holds
 * LeftNotRightNot (0), not Undefined.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum RangeInclusive
    {
        Undefined = -1,
        LeftNotRightNot = 0,
        LeftNotRightIs = 1,
        LeftIsRightNot = 2, 
        LeftIsRightIs = 3,
        Both = 4,
        LowInc = 5,
        HighInc = 6,
        Neither = 7,
    }
}
