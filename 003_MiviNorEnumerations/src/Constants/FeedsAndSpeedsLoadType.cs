namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// None is zero, so the default performs no load.
	/// </summary>
	public enum FeedsAndSpeedsLoadType
	{
		None = 0,
		Init = 1,
		FullReload = 2,
		PartialReload = 3,
		Refresh = 4,
		Save = 5,
	}
}
