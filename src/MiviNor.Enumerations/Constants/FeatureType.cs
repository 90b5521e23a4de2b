/*
 * Lists feature kinds 1 to 11 after Undefined; PreConditionRuleFeature and PreConditionRule are
 * separate values despite their similar names.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum FeatureType
	{
		Undefined = 0,
		RuleFeature = 1,
		PreConditionRuleFeature = 2,
		GenericFeature = 3,
		McGenericFeature = 4,
		NonCuttingFeature = 5,
		MainClassificationArea = 6,
		Standard = 7,
		ElrenorSpecial = 8,
		Generic = 9,
		PreConditionRule = 10,
		MachiningFeature = 11,
	}
}
