/*
 * Names the states of a software update check, with None as value 0 and NearExpire as 8.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum SoftwareUpdateStatus
    {
        None        = 0,
        Available   = 1,
        RequiredSoon = 2,
        RequiredNow = 3,
        NotAvailable = 4,
        NewVersionMandatory = 5,
        UpToDate = 6,
        RollBack = 7,
        NearExpire = 8,
    }
}
