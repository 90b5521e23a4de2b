/*
 * Lists item availability results; Success is 1, not the zero default.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum ItemAvailabilityStatus
	{
		Undefined = 0,
		Success = 1,
		PriceNotAvailable = 2,
		ErrorGettingAvailability = 3,
	}
}
