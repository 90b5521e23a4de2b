/*
 * Result model of a tree view screen, holding its breadcrumb bar, side panel, filter integration,
 * optional top and bottom panels, items and tool assembly. Closing it also stops any filter
 * loading still in progress.
 */
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Helpers;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.Filters;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.Data;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.TreeView
{
	public class TreeViewCalculatedModel : ModelBase, ITreeViewCalculatedModel, IModel, ITaskPanelToolAssemblyButtonProvider, IClosingAwareModel, ITreeViewItems
	{
		public NavigationBarModel NavigationBarModel { get; internal set; }
		public SidePanelContainerModel SidePanelMobileViewModel { get; internal set; }
		public FiltersIntegration Filters { get; internal set; }
		public ITreeViewTopPanel TopPanel { get; set; }
		public ITreeViewBottomPanel BottomPanel { get; set; }

		/// <summary>
		/// TreeViewPresenter3 leaves this null when no tree data exists.
		/// </summary>
		public IList<ISingleTreeItemModel> Items { get; internal set; }
        public IToolAssembly ToolAssembly { get; internal set; }
	    public TreeViewCalculatedModel()
	    {
	    }

        /// <summary>
        /// Calls the base close, then cancels filter loading through its cancellation token when
        /// filters exist; the returned task is already completed.
        /// </summary>
        public override System.Threading.Tasks.Task Close()
        {
            base.Close();
            if (Filters != null)
                Filters.FiltersLoadingCancellationToken.Cancel();
            return TaskHelper.CompletedTask;
        }
	}
}
