using System.CodeDom.Compiler;

//Auto generated

namespace MiviNor.Enumerations.User
{
	[GeneratedCode("Auto Enum from DB Generator", "10")]
	public enum ToolLibraryType
	{
		Undefined = 0,
		MyTools = 1,
		MyWorkholdings = 2,
		All = 3,
		SpecificLibrary = 4,
		Tools = 5,
		Workholdings = 6,
		ToolLibrary = 7,
		Workholding = 8,
		CombinationTools = 9,
		Unknown = Undefined,
		MyTool = 10,
		MyWorkholding = 11,
		LocalTools = 12,
		LocalWorkHolding = 13,
		ToolsLibrary = 14,
		MyToolsLibrary = 15,
		MyWorkholdingsLibrary = 16,
		Tool = 17,
		Tooling = 18,
		MyInventory = 19,
		WorkholdingLibrary = 20,
		None = Undefined,
		Standard = 21,
		UserInventory = 22,
		Personal = 23,
		Workshop = 24,
		MyShopping = 25,
		MyWorkshop = 26,
	}
}
