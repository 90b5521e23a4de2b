/*
 * Lists cutting parameter range levels 1 to 3; no member is zero, so a default field holds an
 * unnamed value.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum CuttingParameterRange
	{
		Minimum = 1,
		Recommended = 2,
		Maximum = 3,
	}
}
