using System.CodeDom.Compiler;

//Auto generated

namespace MiviNor.Enumerations.User
{
	[GeneratedCode("Auto Enum from DB Generator", "10")]
	public enum OrganizationRequestStatus
	{
		Undefined = 0,
		Accepted = 1,
		Rejected = 2,
		Pending = 3,
	}
}
