using System.CodeDom.Compiler;

//Auto generated

namespace MiviNor.Enumerations.User
{
	[GeneratedCode("Auto Enum from DB Generator", "10")]
	public enum PrivilegeCategoryId
	{
		Undefined = 0,
		ToolingVendor = 2,
		Publishing = 10,
		CloudConsumer = 11,
		Admin = 12,
		UserStatistics = 16,
	}
}
