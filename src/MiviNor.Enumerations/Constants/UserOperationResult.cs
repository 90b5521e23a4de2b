/*
 * Names outcomes of user account operations; several names are aliases of earlier members.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum UserOperationResult
    {
        Undefined               = 0,
        Success                 = 1,
        UserNotFound            = 2,
        IncorrectPassword       = 3,
        PasswordTooShort        = 4,
        WeakPassword            = 5,
        MachineNotAuthenticated = 6,
        EmptyUserName           = 7,
        DuplicateUserName       = 8,
        EmptyEmailAddress       = 9,
        InvalidEmailAddress     = 10,
        DuplicateEmailAddress   = 11,
        PasswordChangeRequired  = 12,
        RegisteredNotVerified   = 13,
        FailedToSendEmail       = 14,
        NoValidSubscription     = 15,
        NotRegistered           = 16,
        AnotherOrganizationAdmin = 17,
        AnotherOrganizationBillingAdmin = 18,
        NotImpersonateable      = 19,
        None = Undefined,
        UndefinedOperation = 20,
        /// <summary>
        /// RequestSucceeded and AuthenticationOK both equal Success (1), so a switch cannot list
        /// two of them as case labels.
        /// </summary>
        RequestSucceeded = Success,
        Failed = 22,
        FirstTimeLoginToken = 23,
        RequiresEmailVerification = 24,
        ResetPasswordRequired = 25,
        InvalidValue = 26,
        /// <summary>
        /// EmptyEmail, DuplicateEmail, NoUserFound, WrongPassword and UserNotRegistered take the
        /// values of the members they name: 9, 11, 2, 3 and 16.
        /// </summary>
        EmptyEmail = EmptyEmailAddress,
        DuplicateEmail = DuplicateEmailAddress,
        NoUserFound = UserNotFound,
        WrongPassword = IncorrectPassword,
        /// <summary>
        /// Numbering skips 21, 27 to 30, 34 and 36, so those integers have no name and ToString
        /// returns them as digits.
        /// </summary>
        PasswordDoesntMatchPolicy = 31,
        MachineNotReregistered = 32,
        UserNotAuthorized = 33,
        UserNotRegistered = NotRegistered,
        InvalidDataPase = 35,
        AuthenticationOK = Success,
        AuthenticationVersionOutOfDate = 37,
    }
}
