/*
 * Exposes an exception message typed as object rather than string.
 */
namespace MiviNor.MobilePresenters.Models.UiModelsBase
{
	public interface IExceptionContainer
	{
		object ExceptionMessage { get; }
	}
}
