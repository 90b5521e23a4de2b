/*
 * A model that closes asynchronously and records whether it was closed.
 */
using System.Threading.Tasks;

namespace MiviNor.MobilePresenters.Models.UiModelsBase
{
	public interface IClosingAwareModel
	{
		Task Close();

		bool WasClosed { get; set; }
	}
}
