namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// Zero marks an application category that was never set.
	/// </summary>
	public enum GroovingCutoffApplicationCategory
	{
		Undefined = 0,
		Plunging = 1,
		ProfileOrTurn = 2,
	}
}
