/*
 * Lists feature property tolerance codes, starting with CodeLrng at 0.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum FeaturePropertyToleranceCode
	{
		CodeLrng = 0,
		CodeUrng = 1,
		CodeTol = 2,
		Upper = 3,
		Lower = 4,
		LowerLimit = 5,
		UpperLimit = 6,
	}
}
