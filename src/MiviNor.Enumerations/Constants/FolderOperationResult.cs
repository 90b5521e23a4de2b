/*
 * Lists folder operation results; FailedToDeleteSomeJobs and FailedToDeleteSomeOfTheJobs are
 * distinct values, as are the two tool variants, so a check for one does not match the other.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum FolderOperationResult
	{
        Undefined = 0,
        Success = 1,
        NotCurrentUserFolder = 2,
        FolderNotFound = 3,
		FailedToDeleteSomeJobs = 4,
		FailedToDeleteSomeTools = 5,
        Failure = 6,
        FailedToDeleteSomeOfTheJobs = 7,
        FailedToDeleteSomeOfTheTools = 8,
	}
}
