/*
 * Names outcomes of workgroup operations, numbered 0 to 18.
 */
namespace MiviNor.Enumerations.Constants
{
public enum WorkgroupOperationResult
    {
        Undefined                          = 0,
        /// <summary>
        /// Success (1) and RequestSucceeded (15) are distinct values, so code testing only one
        /// misses the other.
        /// </summary>
        Success                            = 1,
        UserNotFound                       = 2,
        NotAuthorized                      = 3,
        NotCurrentUserWorkgroup            = 4,
        WorkgroupNotFound                  = 5,
        FailedToSendEmail                  = 6,
        UserAlreadyMember                  = 7,
        UserNotInWorkgroup                 = 8,
        UnknownException                   = 9,
        UserHasNotBeenInvited              = 10,
        /// <summary>
        /// These three codes tell apart who owns and who locks a shared object relative to the
        /// user.
        /// </summary>
        SharedObjectOwnedByUserLockedBySomebodyElse       = 11,
        SharedObjectOwnedBySomebodyElseLockedByUser       = 12,
        SharedObjectOwnedAndLockedByUser                  = 13,
        InviterNotInWorkgroup              = 14,
        RequestSucceeded = 15,
        UserNotRegistered = 16,
        /// <summary>
        /// UserAlreadyMemberOfCurrentWorkgroup (17) is separate from UserAlreadyMember (7).
        /// </summary>
        UserAlreadyMemberOfCurrentWorkgroup = 17,
        FailedSendInviteMailNotification = 18,
    }

}
