/*
 * Reports whether the 24-hour time format is forced.
 */
namespace MiviNor.MobilePresenters.Interfaces
{
	public interface IFormatHelper
	{
		bool Force24HourFormat { get; }
	}
}
