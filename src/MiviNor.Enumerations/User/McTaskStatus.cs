using System.CodeDom.Compiler;

//Auto generated

namespace MiviNor.Enumerations.User
{
	[GeneratedCode("Auto Enum from DB Generator", "10")]
	public enum McTaskStatus
	{
		Undefined = 0,
		Created = 1,
		SkippedQueue = 2,
		Queued = 3,
		Running = 4,
		RunningStatusUpdate = 5,
		Completed = 6,
		Failed = 7,
		Zombie = 8,
		UserDownloaded = 9,
		Cancelled = 10,
		Dismissed = 11,
	}
}
