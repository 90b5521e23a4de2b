using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.Filters;
using MiviNor.CommonMobile.Presenters.MyTools;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.TreeView
{
	/// <summary>
	/// Model of a tree view screen that also owns filters, a side panel, top and bottom panels and
	/// close handling.
	/// </summary>
	public interface ITreeViewCalculatedModel :
		IModel,
		MiviNor.CommonMobile.Presenters.TaskPanel.ITaskPanelToolAssemblyButtonProvider,
		MiviNor.MobilePresenters.Models.UiModelsBase.IClosingAwareModel,
		ITreeViewItems
		
	{
		/// <summary>
		/// This is needed for translating DAL filters to Mobile presenter filters. when we call it in the DAL filters will contain the selected values meaning the updated values.
		/// </summary>
		SidePanelContainerModel SidePanelMobileViewModel { get; }

		/// <summary>
		/// Filter integration for this tree, whose selections decide the items shown.
		/// </summary>
		FiltersIntegration Filters { get; }

		ITreeViewTopPanel TopPanel { get;  }

		ITreeViewBottomPanel BottomPanel { get; }
	}
}
