/*
 * Lists adorner placements; Inside is zero, so an unset placement reads as Inside.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum AdornerPlacement
	{
		Inside = 0,
		Outside = 1,
		Center = 2,
		Left = 3,
	}
}
