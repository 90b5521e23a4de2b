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
		MatrixControl = 4,
		ToolBosses = 5,
		MatrixProductCenter = 6,
		MiviNorInventory = 7,
		MiviNor = 8,
		MyTools = 9,
		MiviNoriMachining = 10,
		Jalrolio = 11,
		BlockToolCrib = 12,
		ToolBOSS = ToolBoss,
		Other = 13,
		QuartermaineSap = 14,
		MiviNorDb = 15,
		MyInventory = 16,
		Ldc = 17,
	}
}
