/*
 * Contract for a job list screen model. It covers a spreadsheet with an active row, a menu, busy
 * and loading text, last refresh time, error and login prompt state, plus double-tap, close and
 * change notification members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using static MiviNor.MobilePresenters.Models.UiModelsBase.ModelBase;

namespace MiviNor.CommonMobile.Presenters.Jobs
{
	public interface IListJobsModelBase : IModel, IModelWithDalViewModel
	{
		SpreadSheetModel SpreadSheet { get; }
		List<ButtonWithImageModel> Menu { get; }
		SpreadSheetRow ActiveRow { get; set; } 
		bool IsItemsSourceEmpty { get; set; }
		/// <summary>
		/// Nullable, so callers must handle a missing refresh time.
		/// </summary>
		DateTime? LastRefreshedDateTime { get; }
		bool PromptUserToLogIn { get; }
		/// <summary>
		/// Typed object, so callers cannot assume the message is a string.
		/// </summary>
		object ExceptionMessage { get; }

		string LoadingMessage { get; set; }

		bool IsBusy { get; set; }

		TextResourceIndexer TextResource{ get; }

		Task OnItemDoubleTap();

		bool WasClosed { get; set; }

		void ShowPromptUserToLogIn();

		string GetPromptText();

		Task Close();

		event PropertyChangedEventHandler PropertyChanged;

		void OnPropertyChanged(string propertyName);
	}
}
