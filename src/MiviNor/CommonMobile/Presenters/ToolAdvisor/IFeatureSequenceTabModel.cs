/*
 * A disposable feature sequence tab with a description, spreadsheet, alternative-choices button, a
 * way to switch to it, and an activation event.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
	public interface IFeatureSequenceTabModel : INotifyPropertyChanged, IDisposable, IExceptionContainer, ITabModel
	{
		string Description { get; }
		SpreadSheetModel SpreadSheet { get; set; }
		string AlternativeChoicesButtonText { get; }

		bool AlternativeChoicesButtonVisible { get;  }

		void ExecuteAlternativeChoicesButton();

		void SwitchToThisTab();
		/// <summary>
		/// Exposed as TaskCompletionSource, so holders can complete it as well as await its Task.
		/// </summary>
		TaskCompletionSource<bool> LoadingTabTableTask { get; }
		event EventHandler TabActivated;
	}
}
