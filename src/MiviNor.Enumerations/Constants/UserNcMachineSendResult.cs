/*
 * Names outcomes of a UserNcMachine send; Success (1) and OK (8) are distinct, so a check for one
 * does not match the other.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum UserNcMachineSendResult
    {
        Undefined                               = 0,
        Success                                 = 1,
        Cancelled                               = 2,
        UserNotFound                            = 3,
        NotAuthorized                           = 4,
        UserNcMachineNotFound                   = 5,
        FailedToSendEmail                       = 6,
        Error = 7,
        OK = 8,
        UserNotRegistered = 9,
        NcMachineNotShared = 10,
        All = 11,
    }
}
