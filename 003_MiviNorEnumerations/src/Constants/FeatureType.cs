namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// Zero marks a feature whose type is unknown.
	/// </summary>
	public enum FeatureType
	{
		Undefined = 0,
		RuleFeature = 1,
		PreConditionRuleFeature = 2,
		GenericFeature = 3,
		McGenericFeature = 4,
	}
}
