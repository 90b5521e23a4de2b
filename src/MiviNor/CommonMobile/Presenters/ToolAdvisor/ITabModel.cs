/*
 * Base tab contract: active flag, header, a loading task with its message, change notification,
 * and an exception message from IExceptionContainer.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
	public interface ITabModel : INotifyPropertyChanged, IExceptionContainer
	{
		bool IsActive { get; set; }
		string Header { get; }
		Task LoadingTask { get; }
		string LoadingMessage { get; }

	}
}
