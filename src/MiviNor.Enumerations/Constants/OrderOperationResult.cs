/*
 * Lists outcomes of order operations, with explicit values from 0 to 13.
 */
namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// SuccessWithErrors (7) is neither plain Success nor Failure.
	/// </summary>
	public enum OrderOperationResult
	{
        Undefined = 0,
        Success = 1,
		UserNotFound = 2,
        NotCurrentUserOrder = 3,
        OrderNotFound = 4,
		FailedToSendEmail = 5,
		FailedToCreateOrder = 6,
		SuccessWithErrors = 7,
        Failure = 8,
        FailUnknownException = 9,
        EmailNotAssociated = 10,
        UserNotRegistered = 11,
        /// <summary>
        /// NotCurrentUsersOrder (12) is a separate value from NotCurrentUserOrder (3), so a check
        /// must match both.
        /// </summary>
        NotCurrentUsersOrder = 12,
        OrderNotShared = 13,
    }
}
