/*
 * Names tool states; ACTIVE is another name for Active (1), so parsing either spelling gives 1.
 */
using System;

namespace MiviNor.Enumerations.Constants
{
    public enum ToolStatus
    {
        Unknown = 0,
        Active = 1,
        Obsolete = 2,
        Unavailable = 3,
        InLibrary = 4,
        ACTIVE = Active,
        Inactive = 5,
    }
}
