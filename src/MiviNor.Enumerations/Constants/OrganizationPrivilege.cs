/*
 * Defines organization privileges as flags, so AdminUser and BillingUser combine to 3.
 */
using System;

namespace MiviNor.Enumerations.Constants
{
    [Flags]
    public enum OrganizationPrivilege
    {
        Undefined = 0,
        AdminUser = 1,
        BillingUser = 2,
    }
}
