using System.CodeDom.Compiler;

//Auto generated

namespace MiviNor.Enumerations.User
{
	[GeneratedCode("Auto Enum from DB Generator", "10")]
	public enum WorkgroupActivityType
	{
		Undefined = 0,
		EmailSendWorkgroupInvite = 1,
		LeaveWorkgroup = 2,
	}
}
