using System.CodeDom.Compiler;

//Auto generated

namespace MiviNor.Enumerations.User
{
	[GeneratedCode("Auto Enum from DB Generator", "10")]
	public enum NotificationType
	{
		Undefined = 0,
		WorkGroupSharedItemLockExpired = 1,
		WorkGroupUserRemoved = 2,
		WorkGroupUserInvite = 3,
		WorkGroupUserLeft = 4,
		WorkGroupUserInviteDeclined = 5,
		WorkGroupUserAdded = 6,
		WorkGroupUserSharedJob = 8,
		CustomToolIsReady = 9,
		JobCopySent = 10,
		MachineCopySent = 11,
		Welcome = 12,
		WorkGroupUserSharedOrder = 13,
		CartTransferred = 14,
		SubscriptionUpdate = 15,
		OrganizationUserInvite = 16,
	}
}
