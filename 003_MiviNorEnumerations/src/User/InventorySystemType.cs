using System.CodeDom.Compiler;

//Auto generated

namespace MiviNor.Enumerations.User
{
	[GeneratedCode("Auto Enum from DB Generator", "10")]
	public enum InventorySystemType
	{
		Undefined = 0,
		ToolBoss = 1,
		Matrix = 2,
		Mcdb = 3,
	}
}
