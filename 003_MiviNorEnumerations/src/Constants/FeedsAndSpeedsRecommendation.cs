namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// The values run 1 to 3, matching Light, General and Heavy in MachiningStyle.
	/// </summary>
	public enum FeedsAndSpeedsRecommendation
	{
		Light = 1,
		General = 2,
		Heavy = 3,
	}
}
