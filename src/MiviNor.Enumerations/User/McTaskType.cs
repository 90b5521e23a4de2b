using System.CodeDom.Compiler;

//Auto generated

namespace MiviNor.Enumerations.User
{
	[GeneratedCode("Auto Enum from DB Generator", "10")]
	public enum McTaskType
	{
		Undefined = 0,
		JobReport = 1,
		MyToolsReport = 2,
		ExportJob = 3,
		ExportLibraryToolAssemblies = 4,
		ExportJobToolAssemblies = 5,
		ExportToolAssembly = 6,
		ExportMachines = 7,
	}
}
