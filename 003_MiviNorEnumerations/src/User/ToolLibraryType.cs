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
	}
}
