/*
 * Lists file database kinds; Default is zero and so is the unset value.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum FileDatabaseType
	{
		Default = 0,
		Rule = 1,
		CustomTool = 2,
		FileUpdate = 3,
		Main = 4,
	}
}
