/*
 * Lists hardness scales, with Undefined as the zero default.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum HardnessScale
	{
        Undefined = 0,
        HB = 1,
        HRC = 2,
    }
}
