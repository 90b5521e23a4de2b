/*
 * Bit flags on a session, using bits 0x2, 0x4 and 0x10; Undefined (0) means no flag is set.
 */
using System;

namespace MiviNor.Enumerations.Constants
{
    [Flags]
    public enum SessionFlags
    {
        Undefined                                   = 0x0000,
        UserCaplTrackingWasIncremented              = 0x0002,
        IsDegradedNoSubscription                    = 0x0004,
        EnableSubscriptions                         = 0x0010,
    }
}
