/*
 * Lists outcome codes for collaboration operations that share, lock or look up jobs, NC machines,
 * tools, orders and material entries. Every value is written out and they run without gaps from 0
 * to 67, so each code keeps a fixed integer.
 */
namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// Success is 1; zero marks a result that was never set.
	/// </summary>
	public enum CollaborationOperationResult
	{
		Undefined = 0,
		Success = 1,
		JobNotFound = 2,
		/// <summary>
		/// The Job, NcMachine, Tool, Order and MyMaterial groups report the same lock and share
		/// states.
		/// </summary>
		JobAlreadyLocked = 3,
		NotAuthorized = 4,
		CurrentUserNotInWorkgroup = 5,
		JobLockedToOtherSession = 6,
		JobNotShared = 7,
		UserNcMachineLockedToOtherSession = 8,
		UserNcMachineNotShared = 9,
		JobAlreadyShared = 10,
		UserNcMachineAlreadyShared = 11,
		JobNotLocked = 12,
		UserNcMachineNotLocked = 13,
		/// <summary>
		/// Failure (14) is a general failure code placed inside the per-kind groups rather than at
		/// the end.
		/// </summary>
		Failure = 14,
		UserNcMachineNotFound = 15,
		NewVersionRequired = 16,
		ToolAlreadyShared = 17,
		ToolNotShared = 18,
		ToolLockedToOtherSession = 19,
		ToolNotLocked = 20,
		OrderLockedToOtherSession = 21,
		OrderNotShared = 22,
		OrderNotLocked = 23,
		OrderAlreadyShared = 24,
		/// <summary>
		/// This member sits between the Order group and the MyMaterial group.
		/// </summary>
		HiddenInCurrentPrivateLabel = 25,
        MyMaterialAlreadyShared = 26,
        MyMaterialNotShared = 27,
        MyMaterialLockedToOtherSession = 28,
        MyMaterialNotLocked = 29,
        MyMaterialNotFound = 30,
		/// <summary>
		/// From here on a second set of codes begins, and many of its names restate earlier
		/// outcomes under new numbers, such as OK (42) beside Success (1) and GenericError (51)
		/// beside Failure (14). A check by value must therefore list each code it means to accept.
		/// </summary>
		CollaborationSuccess = 31,
		UpdateRequired = 32,
		CollaborationFail = 33,
		UnknownError = 34,
		JobWasNotShared = 35,
		JobWasNotSharedWithUser = 36,
		JobAlreadyLockedByUser = 37,
		UserNotAuthorized = 38,
		UserNotInWorkGroup = 39,
		OrderWasNotShared = 40,
		OrderAlreadyLocked = 41,
		OK = 42,
		Error = 43,
		JobIsNotShared = 44,
		UserNotPartOfWorkgroup = 45,
		JobLockedBySomeOtherUserOrSession = 46,
		JobLockedWhileDeletingJob = 47,
		OperationSetToFailBySpecialConditionFail = 48,
		NcMachineIsNotShared = 49,
		IncompatibleVersion = 50,
		GenericError = 51,
		FileReadError = 52,
		ToolAlreadyLocked = 53,
		MachineNotFound = 54,
		NoUserWorkGroupFound = 55,
		MachineAlreadyLocked = 56,
		JobLockedWhileDeletingMachine = 57,
		NotLockedByUser = 58,
		MachineIsNotShared = 59,
		JobVersionNotFound = 60,
		LockInfoNotFound = 61,
		JobVersionLockedByAnotherUser = 62,
		CurrentUserDoesNotHavePermission = 63,
		CurrentUserNotAMemberToThisWorkgroup = 64,
		NcJobVersionLockedByAnotherUser = 65,
		NcJobNotFound = 66,
		/// <summary>
		/// Successful (67) is a separate value from Success (1), CollaborationSuccess (31) and OK
		/// (42), so comparing only against Success misses it.
		/// </summary>
		Successful = 67,
	}
}
