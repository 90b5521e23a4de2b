namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// The values match FeedsAndSpeedsRecommendation 1 to 3, with zero added as Undefined.
	/// </summary>
	public enum MachiningStyle
	{
		Undefined = 0,
		Light = 1,
		General = 2,
		Heavy = 3,
	}
}
