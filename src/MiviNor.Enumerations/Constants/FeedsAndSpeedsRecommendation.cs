/*
 * Lists feeds and speeds recommendations numbered 1 to 13; no member is zero, so default values
 * are unnamed.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum FeedsAndSpeedsRecommendation
	{
		Light = 1,
		General = 2,
		Heavy = 3,
		Moderate = 4,
		High = 5,
		Low = 6,
		LightDuty = 7,
		NormalDuty = 8,
		HeavyDuty = 9,
		Medium = 10,
		LightCut = 11,
		GeneralPurpose = 12,
		HeavyCut = 13,
	}
}
