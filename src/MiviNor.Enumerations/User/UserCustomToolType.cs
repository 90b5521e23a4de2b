using System.CodeDom.Compiler;

//Auto generated

namespace MiviNor.Enumerations.User
{
	[GeneratedCode("Auto Enum from DB Generator", "10")]
	public enum UserCustomToolType
	{
		Undefined = 0,
		CSENDMILL = 1,
		CSSCDRILL = 2,
		CSINSGROOVE = 3,
		CSREAMER = 4,
		CSCARTRIDGE = 5,
		CSLATHEEXT = 6,
		CSLATHEINT = 7,
		CSTNGROOVE = 8,
		CSTNTHREAD = 9,
		CSMODINS = 10,
		Sendmill = 11,
		Unknown = Undefined,
	}
}
