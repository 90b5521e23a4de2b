using System.CodeDom.Compiler;

//Auto generated

namespace MiviNor.Enumerations.User
{
	[GeneratedCode("Auto Enum from DB Generator", "10")]
	public enum PrivilegeGroupId
	{
		Undefined = 0,
		UnregisteredUser = 1,
		RegisteredUser = 2,
		ToolServicesKmt = 3,
		ToolServices = 4,
		Developer = 5,
	}
}
