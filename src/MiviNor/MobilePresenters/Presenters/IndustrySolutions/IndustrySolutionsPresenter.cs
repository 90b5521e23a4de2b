/*
 * Turns the industry solution view model into a flat tree-view model for the mobile screen.
 * UpdateDataAndCreateTree refreshes the data synchronously. It then hands CreateCalculatedModel to
 * a background task, which builds one clickable item per enabled node plus the navigation bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Client.Infrastructure.View_Models.IndustrySolution;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Interface.IndustrySolution;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Events;
using MiviNor.Interface;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.CommonMobile.DalExtensions;
using MiviNor.DataContractsInterface;
using MiviNor.Client.Infrastructure.Managers;
using System.ComponentModel;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using System.Runtime.CompilerServices;

namespace MiviNor.MobilePresenters.Presenters.IndustrySolutions
{
    public class IndustrySolutionsPresenter
    {
        private readonly IWorkflowAggregator _workflowAggregator;
        private readonly INavigationBarModelProducer2 _navigationBarModelProducer;
        public IndustrySolutionsPresenter(IWorkflowAggregator workflowAggregator, NavigationBarModelProducer2 navigationBarModelProducer)
        {
            _workflowAggregator = workflowAggregator;
            _navigationBarModelProducer = navigationBarModelProducer;
        }

        public TreeViewUIModel UpdateDataAndCreateTree(IndustrySolutionViewModel industrySolutionViewModel)
        {
            object ex;
            industrySolutionViewModel.UpdateData(out ex);

            var result = new TreeViewUIModel(null);
            // When UpdateData reports an error, the tree carries only the error screen and no
            // CalculatedModel is started.
            if (ex != null)
            {
                result.ExceptionMessage = Bootstrapper.CreateNotificationScreenViewModel(ex);
                return result;
            }

            result.LoadingMessage = Resource.LoadingIndustrySolutionSearch;
            // CalculatedModel is a task whose result is the built model, or null when
            // CreateCalculatedModel caught an exception.
            result.CalculatedModel =
                TaskHelper.ContinueWithSynchronously(
                     TaskHelper.StartNewFromCreateModel<ITreeViewCalculatedModel>(() => CreateCalculatedModel(industrySolutionViewModel, _workflowAggregator, _navigationBarModelProducer))
               , (x => x.Result));
            
            return result;
        }

        private static TreeViewCalculatedModel CreateCalculatedModel(IndustrySolutionViewModel nodeSource, IWorkflowAggregator workflowAggregator, INavigationBarModelProducer2 navigationBarModelProducer)
        {
            try
            {
                var result = new TreeViewCalculatedModel();
                var list = new List<ISingleTreeItemModel>();
                // Disabled nodes are skipped, so the Enabled value set below is always true.
                foreach (var nodeCopy in nodeSource.NodesCollection.Where(x => x.IsEnabled))
                {
                    // Each item is a leaf (ChildrenCount 0); its selection comes from
                    // IsLastSelected, and a click runs the node's own NodePressedCommand.
                    var node = new SingleTreeItemModel
                    {
                        ChildrenCount = 0,
                        Image = nodeCopy.ImageName.UriToMobileImagePath(),
                        Title = nodeCopy.Name,
                        Enabled = nodeCopy.IsEnabled,
                        Branding = workflowAggregator.CurrentBranding,
                        IsSelected = nodeCopy.IsLastSelected,
                        OnClick = (x => nodeCopy.NodePressedCommand.Execute(null))
                    };

                    list.Add(node);
                }

                result.Items = list;
                var handle = workflowAggregator.Container.Resolve<SearchController>().GetIndustrySolutionHandle();
                // The navigation bar uses the search controller's industry solution handle at its
                // current history cursor.
                result.NavigationBarModel = navigationBarModelProducer.GenerateNavigation(handle, handle.CurrentNavigationHistory.Cursor);
   
                
                return result;
            }
            catch (Exception ex)
            {
                // Errors go to Bootstrapper and yield null instead of a partial model.
                Bootstrapper.HandleException(ex);
                return null;
            }
        }
    }
}
