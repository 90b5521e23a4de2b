using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MiviNor.Client.ImageResources;
using MiviNor.Client.Infrastructure.Factories;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Generic;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    /// <summary>
    /// The machining features below the feature tree node the current assembly points at; the
    /// tree root when it points at none. The node picked last in a list is marked.
    /// </summary>
    public class MachiningFeatureNodeListViewModel : SelectableNodesViewModel
    {
        private IList<FeatureGroupViewModel> _groups;

        public MachiningFeatureNodeListViewModel(IContext context)
            : base(context)
        {
        }

        public IList<FeatureGroupViewModel> Groups => _groups;

        /// <summary>
        /// Loads the features again in the background.
        /// </summary>
        public void Update()
        {
            object message = null;
            ExecuteAsync(() => UpdateData(ref message, null));
        }

        /// <summary>
        /// Loads the features of the current node. A failure leaves an error message and no
        /// features. Returns whether another load is needed, which it never is once this ran.
        /// </summary>
        public bool UpdateData(ref object messageViewModel, CancellationTokenSource cancellationTokenSource)
        {
            WaitMessage = Resource.LoadingData;
            try
            {
                var assembly = GetCurrentAssembly();
                var provider = GetProvider<IFeaturesTreeDataProvider>();
                var brand = ClientBranding.Instance.SelectedBrand.Brand;
                var node = assembly.Pointer as IFeatureItemsNodeSourceInfo ?? provider.GetFeatureTreeRoot(brand);
                var features = provider.GetFeatures(node, brand) ?? new List<IFeatureSourceInfo>();
                if (cancellationTokenSource?.IsCancellationRequested == true)
                {
                    return false;
                }
                var groups = DataToViewModelFactory.CreateFeatureItemGroupViewModels(features.ToList(), assembly, SetLastSelectedNode).ToList();
                long lastSelected;
                if (ParentToSelectedNodeDictionary.TryGetValue(node.NodeId, out lastSelected))
                {
                    groups.Where(p => p.SourceInfo.NodeId == lastSelected).ToList().ForEach(p => p.IsLastSelected = true);
                }
                _groups = groups;
            }
            catch (Exception ex)
            {
                ExceptionsCollector.Add(ex);
                messageViewModel = new ExceptionMessageViewModel();
                _groups = new List<FeatureGroupViewModel>();
            }
            RaisePropertyChanged(nameof(Groups));
            return false;
        }
    }
}
