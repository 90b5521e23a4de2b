/*
 * Lists mill operation kinds; SIDE aliases SideMilling (2), SLOT aliases Slotting (1) and Unknown
 * aliases Undefined, while Slot (3) and Side (4) are separate values, and 5 and 6 are unused.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum MillOperationType
    {
        Undefined = 0,
        Slotting = 1,
        SideMilling = 2,
        Slot = 3,
        Side = 4,
        Unknown = Undefined,
        SIDE = SideMilling,
        SLOT = Slotting,
        General = 7,
        Shoulder = 8,
        Full = 9,
        SlotMilling = 10,
        Milling = 11,
    }
}
