/*
 * Holds the state behind a product tree page: its items, panels, navigation bar, tool assembly,
 * notification and data view model. The Items setter also builds a second list typed as
 * ISingleTreeItemModel for the ITreeViewItems interface. The side panel model is created lazily
 * from the data model's tabs and the filters on first access. Close cancels filter loading and
 * leaves the data model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Client.Serializable.Api;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.MobilePresenters.Branding;
using MiviNor.CommonMobile.Presenters.ProductView;
using NavigationBarModel = MiviNor.CommonMobile.Models.NavigationBarModel;
using MiviNor.CommonMobile.Presenters.Filters;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.CommonMobile.Presenters.TreeView
{
    public class TreeViewModel : ModelBase, ITreeViewCalculatedModel, IModel, ITaskPanelToolAssemblyButtonProvider, IClosingAwareModel, ITreeViewItems
    {
        private List<SingleTreeItemModel> _items;        
        private List<ISingleTreeItemModel> _items2;

        private SidePanelContainerModel _sidePanel;
        public SidePanelContainerModel SidePanelMobileViewModel
        {
            // Created on first read and then cached; DalViewModel must be set by then, and Filters
            // is used as it is at that moment.
            get => _sidePanel ?? (_sidePanel = ProductViewPresenter3.CreateSidePanelMobileModel(DalViewModel.TabsCollection, Filters));
        }

        public FiltersIntegration Filters { get; internal set; }

        public ITreeViewTopPanel TopPanel { get; set; }

        public ITreeViewBottomPanel BottomPanel { get; set; }

        public List<SingleTreeItemModel> Items
        {
            get
            {
                return _items;
            }
            internal set
            {
                _items = value;

                // The interface copy is rebuilt only here, so items added to the list afterwards
                // are not seen through ITreeViewItems.Items; assigning null throws from Select.
                _items2 = _items.Select(x => (ISingleTreeItemModel)x).ToList();
            }
        }

        IList<ISingleTreeItemModel> ITreeViewItems.Items
        {
            get
            {
                // Null until Items has been assigned.
                return _items2;
            }
        }

        public NavigationBarModel NavigationBarModel { get; internal set; }
        public MiviNor.Interface.IToolAssembly ToolAssembly { get; internal set; }
        public NotificationMessageViewModel NotificationMessage { get; internal set; }
        public Client.Infrastructure.ViewModels.ToolItemNodeViewModel DalViewModel { get; set; }
        
        /// <summary>
        /// Filters and DalViewModel may each be null and are then skipped; the returned task is
        /// already complete.
        /// </summary>
        public override Task Close()
        {
            base.Close();
            if (Filters != null)
            {
                Filters.FiltersLoadingCancellationToken.Cancel();
            }
            if (DalViewModel != null)
            {
                DalViewModel.Leave();
            }

            return TaskHelper.CompletedTask;
        }
    }
}
