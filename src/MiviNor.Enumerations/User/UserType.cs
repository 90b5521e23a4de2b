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
		RegisteredAutomatedTest = 8,
		RegisteredTest = 9,
		UnregisteredAutomatedTest = 10,
		UnregisteredTest = 11,
		Guest = 12,
		UndefinedUserType = 13,
		MachineShop = 14,
	}
}
