/*
 * Lists precondition rule engineering data keys numbered 0 to 12, with Undefined at zero; each
 * tolerance, angle, diameter and core stock limit has its own value.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum PreConditionRuleEngineerData
	{
		Undefined = 0,
		PilotLowerTol = 1,
		PilotUpperTol = 2,
		PilotDepthFactor = 3,
		MinToolPointAngle = 4,
		MaxToolPointAngle = 5,
		PercentOfConeDiaToDrillDia = 6,
		MaxAngleOfEntry = 7,
		MinCuttingDiameter = 8,
		MaxCuttingDiameter = 9,
		MinCoreStock = 10,
		MeanCoreStock = 11,
		MaxCoreStock = 12,
	}
}
