using System.CodeDom.Compiler;

//Auto generated

namespace MiviNor.Enumerations.User
{
	[GeneratedCode("Auto Enum from DB Generator", "10")]
	public enum UserType
	{
		Undefined = 0,
		Unregistered = 1,
		Registered = 2,
		UnregisteredTemporaryTest = 3,
		RegisteredTemporaryTest = 4,
		UnregisteredPermanentTest = 5,
		RegisteredPermanentTest = 6,
		UnregisteredPermanentSearchBot = 7,
	}
}
