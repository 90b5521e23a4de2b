using System.CodeDom.Compiler;

//Auto generated

namespace MiviNor.Enumerations.User
{
	[GeneratedCode("Auto Enum from DB Generator", "10")]
	public enum ClientInterface
	{
		Undefined = 0,
		Desktop = 1,
		Web = 2,
		Accounts = 3,
		ThirdParty = 4,
	}
}
