/*
 * Lists job operation results 0 to 15; pairs such as NotCurrentUserJob and NotCurrentUsersJob, or
 * UserNotFound and UserNotFoundError, are distinct values, so a check for one misses the other.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum JobOperationResult
	{
		Undefined = 0,
		Success = 1,
		UserNotFound = 2,
        NotCurrentUserJob = 3,
        JobNotFound = 4,
		FailedToSendEmail = 5,
		TargetUserNotActive = 6,
		FailedToCreateJob = 7,
        Failure = 8,
		FailedToSendJob = 9,
		UserNotFoundError = 10,
		Confirmed = 11,
		EmailNotAssociated = 12,
		UserNotRegistered = 13,
		NotCurrentUsersJob = 14,
		JobNotShared = 15,
	}
}
