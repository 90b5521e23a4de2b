using System.CodeDom.Compiler;

//Auto generated

namespace MiviNor.Enumerations.User
{
	[GeneratedCode("Auto Enum from DB Generator", "10")]
	public enum WorkgroupUserStatus
	{
		Undefined = 0,
		Active = 1,
		Pending = 2,
		Inactive = 3,
		None = Undefined,
		Invited = 4,
		Confirmed = 5,
		Accepted = 6,
		Owner = 7,
	}
}
