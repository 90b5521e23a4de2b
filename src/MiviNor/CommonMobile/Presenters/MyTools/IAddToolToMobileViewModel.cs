/*
 * Contract for a dialog model built around a spreadsheet. It exposes a window title, a user
 * message and an empty-source flag. It also has OK and Cancel buttons, each with a title, an
 * ICommand and an enabled state.
 */
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.ProductView;

namespace MiviNor.CommonMobile.Presenters.MyTools
{
	public interface IAddToolToMobileViewModel : IModelWithDalViewModel
	{
		SpreadSheetModel SpreadSheet { get; set; }

		string WindowTitle { get; }

		string MessageForUser { get; }

		bool IsItemsSourceEmpty { get; }

		string OkButtonTitle { get; }

		System.Windows.Input.ICommand OkButtonCommand { get; }

		bool OkButtonEnabled { get; }

		string CancelButtonTitle { get; }

		System.Windows.Input.ICommand CancelButtonCommand { get; }

		bool CancelButtonEnabled { get; }


	}
}
