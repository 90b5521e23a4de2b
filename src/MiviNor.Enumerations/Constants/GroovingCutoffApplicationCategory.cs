/*
 * Lists grooving and cutoff categories; None aliases Undefined at 0.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum GroovingCutoffApplicationCategory
	{
		Undefined = 0,
		Plunging = 1,
		ProfileOrTurn = 2,
		Center = 3,
		Edge = 4,
		None = Undefined,
		Profiling = 5,
		LowFeed = 6,
		ToolDependent = 7,
	}
}
