/*
 * Bit flags for a tool item tree's state; the three single bits can be combined.
 */
using System;

namespace MiviNor.Enumerations.Constants
{
    [Flags]
    public enum ToolItemTreeState
    {
        Undefined   = 0,
        Default     = 1,
        IsoBased    = 2,
        FreeForm    = 4,
    }
}
