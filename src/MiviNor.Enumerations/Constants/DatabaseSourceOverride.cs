/*
 * Lists database source overrides; Undefined aliases None at 0.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum DatabaseSourceOverride
	{
		None = 0,
		Development = 1,
		Build = 2,
		Stage = 3,
		Undefined = None,
	}
}
