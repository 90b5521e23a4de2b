/*
 * Loads the children of the current industry solution page for a node list. UpdateData calls
 * FetchNodes, which reads the current page from the activity's industry solution handle. It asks
 * the data provider for that page's nodes in the brand captured at construction, and rebuilds
 * NodesCollection as node view models. A non-null result from FetchNodes is a message view model,
 * and UpdateData hands it back with false. A null result counts as success and announces
 * NodesCollection. The previously chosen child of the page is restored from
 * ParentToSelectedNodeDictionary, and each node view model gets SetLastSelectedNode as its parent
 * callback.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Factories;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Generic;
using MiviNor.Client.Infrastructure.View_Models.DataViewModels;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Data;
using MiviNor.Interface;
using MiviNor.Interface.IndustrySolution;
using MiviNor.Interface.Provider;
using MiviNor.Common.Core;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.Constants;
using Enum = MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.View_Models.IndustrySolution
{
    public class IndustrySolutionViewModel : SelectableNodesViewModel, IIndustrySolutionSearchListViewModel, IMultiBrandEnabledViewModel, ISupportsDataUpdate
    {
        private readonly IContext _context;
        private readonly IActivity _activity;
        /// <summary>
        /// Read once in the constructor and never refreshed here.
        /// </summary>
        private Enum.Brand CurrentBrand { get; set; }

        public ObservableCollection<IndustrySolutionNodeViewModel> NodesCollection { get; set; }

        private IndustrySolutionNodeViewModel _selectedNode;
        public IndustrySolutionNodeViewModel SelectedNode
        {
            get { return _selectedNode; }
            set
            {
                SetProperty(ref _selectedNode, value, () => SelectedNode);
            }
        }

        /// <summary>
        /// Static, so it is shared by every instance of this view model. It is updated whenever the
        /// fetched page is a root page.
        /// </summary>
        private static long _observableTreeRootNodeId;

        /// <summary>
        /// Returns null on success. It also returns null when the handle or the node list is null,
        /// and UpdateData treats those cases as success.
        /// </summary>
        private object FetchNodes()
        {
            IIndustrySolutionSourceInfo itemsSourceInfo;

            try
            {
                var industrySolutionHandle = _activity.SearchActions.GetIndustrySolutionHandle();

                if (industrySolutionHandle == null)
                {
                    return null;
                }

                itemsSourceInfo = industrySolutionHandle.Pointer as IIndustrySolutionSourceInfo;

                if (itemsSourceInfo.IsRootPage)
                {
                    _observableTreeRootNodeId = itemsSourceInfo.NodeId;
                }

                // A page view is tracked only for a new page that is the child last chosen on the
                // root page. For example, if the root id is 1 and node 7 was pressed there, the
                // dictionary holds 1 to 7, and fetching page 7 as a new page logs its English
                // name.
                if (industrySolutionHandle.IsPointerNewPage && ParentToSelectedNodeDictionary.AnyOpt(p => p.Value == itemsSourceInfo.NodeId && p.Key == _observableTreeRootNodeId))
                {
                    AppAnalyticsSession.Instance.AnalyticsManager.TrackPageView(AnalyticsActivityName.IndustrySolutionPage, itemsSourceInfo.NameEnglish, null);
                }

                var nodes = GetProvider<IIndustrySolutionDataProvider>().GetIndustrySolutionNodes(itemsSourceInfo, CurrentBrand);

                if (nodes == null)
                {
                    return null;
                }

                // An empty list yields a no-results message and leaves the previous
                // NodesCollection in place.
                if (!nodes.Any())
                {
                    return DataToViewModelFactory.CreateNoResultsNotificationMessageViewModel();
                }

                // SetLastSelectedNode lets each created node record itself as the selected child
                // of this page when pressed.
                NodesCollection = new ObservableCollection<IndustrySolutionNodeViewModel>(DataToViewModelFactory.CreateIndustrySolutionNodeViewModels(nodes, industrySolutionHandle, _context, SetLastSelectedNode));


                // Restoring the selection has its own try, so that a failure here still leaves the
                // freshly built nodes reported as loaded.
                try
                {
                    if (itemsSourceInfo != null && ParentToSelectedNodeDictionary.ContainsKey(itemsSourceInfo.NodeId))
                    {
                        var selectedNode = NodesCollection.FirstOrDefault(x => x.IndustrySolutionSourceInfo.NodeId == ParentToSelectedNodeDictionary[itemsSourceInfo.NodeId]);

                        if (selectedNode != null)
                        {
                            SelectedNode = selectedNode;
                            selectedNode.IsLastSelected = true;
                        }
                    }
                }
                catch (Exception)
                {
                }

                return null;
            }
            catch (Exception ex)
            {
                ExceptionsCollector.Add(ex);
                return new ExceptionMessageViewModel();
            }
        }

        /// <summary>
        /// Returns true only when FetchNodes returned null. In that case messageViewModel stays
        /// null and bindings are told NodesCollection changed.
        /// </summary>
        public bool UpdateData(out object messageViewModel, CancellationTokenSource cancellationTokenSource = null)
        {
            messageViewModel = null;

            var fetchResponse = FetchNodes();

            if (fetchResponse != null)
            {
                messageViewModel = fetchResponse;
                return false;
            }

            RaisePropertyChanged(() => NodesCollection);
            return true;
        }

        /// <summary>
        /// Not supported as operations are lightweight
        /// </summary>
        public bool SupportsOwnBusyIndicator { get { return false; } }

        /// <summary>
        /// Brand switching is turned off for the activity while this list is shown.
        /// </summary>
        public override void Enter(object obj)
        {
            _activity.ApplicationActions.CanSwitchBrand = false;
        }

        public override void Leave()
        {
            _activity.ApplicationActions.CanSwitchBrand = false;
        }

        /// <summary>
        /// The brand is captured here, so nodes are always fetched for the brand current at
        /// construction.
        /// </summary>
        public IndustrySolutionViewModel(Managers.IApplicationContext context) :base(context)
        {
            _context = context;
            CurrentBrand = GetApplicationSettings().CurrentBrand;
            WaitMessage = Resource.LoadingIndustrySolutionSearch;
            _activity = this.Get<IActivity>();
        }
    }
}
