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
	}
}
