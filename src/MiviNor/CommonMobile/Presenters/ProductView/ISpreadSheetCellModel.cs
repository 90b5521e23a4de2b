/*
 * Bindable state of a spreadsheet cell: selection, plus an accessory image with tooltip, command
 * and type. A variant adds a settable string value used for filtering.
 */
using System;
using System.ComponentModel;
using static MiviNor.MobilePresenters.Models.UiModelsBase.ModelBase;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
	public interface ISpreadSheetCellModel : INotifyPropertyChanged
	{
		bool IsSelected { get; set; }

		string AccessoryImage { get; }
		string AccessoryImageTooltip { get; }

		Action AccessoryImageCommand { get; }

		CellAccessoryType AccessoryType { get;  }
	}

	public interface ISpreadSheetCellModelWithValueForFilter : ISpreadSheetCellModel, INotifyPropertyChanged
	{
		string StringValueForFilter { get; set; }
	}
}
