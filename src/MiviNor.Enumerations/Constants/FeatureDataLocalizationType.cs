/*
 * Lists which feature data text is localized, numbered 1 to 4 after Undefined.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum FeatureDataLocalizationType
	{
		Undefined = 0,
		FeaturePropertyCaption = 1,
		FeaturePropertyShortDescription = 2,
		FeatureClass = 3,
		FeaturePropertyGroupName = 4,
	}
}
