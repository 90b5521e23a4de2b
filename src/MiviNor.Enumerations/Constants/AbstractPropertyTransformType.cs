/*
 * Lists property transform kinds; zero, the default of an unassigned field, is Undefined.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum AbstractPropertyTransformType
	{
		Undefined = 0,
		KmtRound = 1,
	}
}
