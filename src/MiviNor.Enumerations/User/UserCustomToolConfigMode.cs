using System.CodeDom.Compiler;

//Auto generated

namespace MiviNor.Enumerations.User
{
	[GeneratedCode("Auto Enum from DB Generator", "10")]
	public enum UserCustomToolConfigMode
	{
		Undefined = 0,
		FromScratch = 1,
		BasedOnExistingTool = 2,
		Inventory = 3,
		Configure = 4,
	}
}
