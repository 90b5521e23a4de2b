/*
 * Drives the tool-assembly page: it holds one page view model, fills it with an assembly on the
 * dispatcher and announces it as the active view model. It also asks before the user leaves an
 * assembly that is not yet in the current job. It lets the user switch brand while picking related
 * or free-form tool items, starts manual editing, and turns collaboration result codes into
 * notifications. The IsAssemblyPendingToAddToJob flag is shared state that is cleared here after a
 * confirmed exit or when editing starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Client.ImageResources;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Services.Proxy;

namespace MiviNor.Client.Infrastructure.Controllers
{
    public class ToolAssemblyController : ControllerBase, IAssemblyActions
    {
        /// <summary>
        /// Created once in the constructor and reused; ShowAssembly re-initializes this instance
        /// instead of building a new one.
        /// </summary>
        private readonly ToolAssemblyPageViewModel _toolAssemblyPageViewModel;
        private readonly IApplicationContext _context;

        public ToolAssemblyPageViewModel ToolAssemblyPageViewModel => _toolAssemblyPageViewModel;

        /// <summary>
        /// Set from outside; this class only clears it, after a confirmed exit from the page and
        /// when manual editing starts.
        /// </summary>
        public bool IsAssemblyPendingToAddToJob { get; set; }
        public SimpleCommand RenameAssemblyCommand { get; set; }

        public ToolAssemblyController(IApplicationContext context, FeedsAndSpeedsController feedsAndSpeedsController)
        {
            _context = context;
            _toolAssemblyPageViewModel = new ToolAssemblyPageViewModel(_context, _context.GetControllerActivity());
            // The feeds-and-speeds command comes from the other controller, so both share one
            // command instance.
            _toolAssemblyPageViewModel.ShowFeedSpeedsCommand = feedsAndSpeedsController.ShowFeedsAndSpeedsCommand;
        }

        public override void Initialize(Action<Exception> exceptionHandler)
        {
        }

        public void ShowAssembly(IToolAssembly assembly)
        {
            var dispatcherContext = _context.Get<IDispatcherContext>();
            // Initialization and the active-view-model notification run through the dispatcher
            // context, in that order, so the page is filled before it is announced.
            dispatcherContext.Invoke(new Action(() =>
            {   
                // The view model gets assembly.Pointer, not the assembly itself; if Pointer is not
                // an IToolAssembly, the 'as' cast passes null.
                _toolAssemblyPageViewModel.Initialize(assembly.Pointer as IToolAssembly);
                NotifyActiveViewModelChanged(_toolAssemblyPageViewModel);
            }));
        }
        public void StoreCurrentAssemblyAndRedirect()
        {
            _toolAssemblyPageViewModel.AddToolToJobAsync();
        }

        /// <summary>
        /// Returns true without prompting when there is no job, no current assembly, no assembly
        /// list, or the current assembly is already in the list. Otherwise the user must answer Yes
        /// to leave.
        /// </summary>
        public bool CanUserLeaveAsssemblyPageWithoutAddingAssemblyToJob()
        {
            var job = _context.GetCurrentJob();

            if (job == null || job.CurrentToolAssembly == null || job.JobAssemblies == null ||
                job.JobAssemblies.Contains(job.CurrentToolAssembly))
            {
                return true;
            }

            var msgBox = _context.GetExportedService<IMessageBox>();
            var result = msgBox.Show(Resource.ExitAssemblyPage, Resource.Warning, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
            if (result == MessageBoxResult.Yes)
            {
                IsAssemblyPendingToAddToJob = false;

                // After a confirmed exit, a job that is temporary, null or inactive is detached
                // from the user by clearing CurrentJob.
                if (_context.IsCurrentJobTempOrNullOrInactive())
                {
                    _context.GetUser().CurrentJob = null;
                }
            }

            return result == MessageBoxResult.Yes;
        }

        public void UpdateSidePanel()
        {
        }

        /// <summary>
        /// Offers only the brands of the matching related groups. A cancelled dialog (no value) or
        /// the same brand as before leaves the current picking unchanged.
        /// </summary>
        public void StartPickingRelatedItemsByBrand(IRelatedItemsGroup relatedItemsGroup, Brand currentBrand)
        {
            if (relatedItemsGroup?.MatchingRelatedGroups == null)
                return;

            var currentAssembly = _context.GetCurrentAssembly();
            if(currentAssembly == null)
                return;

            var availableBrands = relatedItemsGroup.MatchingRelatedGroups.Select(rg => rg.Brand).ToList();
            ClientBranding.Instance.UpdateActiveViewModel = false;
            var response = _context.Get<IActivity>().UserAccountActions.ShowManufacturerOptions(availableBrands);
            if (response.HasValue && currentBrand != response.Value)
            {
                // If several groups share the chosen brand, the first one wins; with none, nothing
                // happens.
                var relatedItemsGroupToUserBrand = relatedItemsGroup.MatchingRelatedGroups?.FirstOrDefault(x => x.Brand == response.Value);
                
                if (relatedItemsGroupToUserBrand != null)
                {
                    //make sure that the last brand switch animation is finished before we switch to the next brand
                    _context.Get<PresentationController>()?.BrandSwitchingTask?.Wait();

                    // History is cut back to the root page so the new brand's picking starts
                    // fresh. The last argument is true only when the assembly is not in edit mode.
                    currentAssembly.CurrentNavigationHistory.ClearPagesExceptRootPage();
                    currentAssembly.StartPickingRelatedToolItem(relatedItemsGroupToUserBrand,
                        relatedItemsGroupToUserBrand.Filters,
                        relatedItemsGroupToUserBrand.RelatedAssemblyItemBrand,
                        !currentAssembly.IsInEditMode);
                }
            }
        }

        public void StartPickingFreeFormItemByBrand(IFreeFormRelatedItemsGroup freeFormRelatedItemsGroup, Brand currentBrand)
        {
            if (freeFormRelatedItemsGroup == null)
                return;

            var currentAssembly = _context.GetCurrentAssembly();
            if (currentAssembly == null)
                return;

            // Brands allowed as the first tool and brands allowed for later tools in a free-form
            // assembly.
            var availableBrandsForFirstTool = ClientBranding.Instance.Brands.Where(b => b.CanParticipateInMultiBrandAssembly).Select(b => b.Brand).ToList();
            var availableBrandsForSubsequentTools = ClientBranding.Instance.Brands
                .Where(b => b.CanParticipateInFreeFormAssembly).Select(b => b.Brand).ToList();

            var availableBrands = new List<Brand>();
            // Example: if the current brand is in both lists, the user may choose any brand in
            // both lists. If it is only in the second list, the current brand is the only choice.
            // Otherwise an empty list is shown.
            if (availableBrandsForFirstTool.Contains(currentBrand) && availableBrandsForSubsequentTools.Contains(currentBrand))
            {
                availableBrands = availableBrandsForFirstTool.Intersect(availableBrandsForSubsequentTools).ToList();
            }
            else if (availableBrandsForSubsequentTools.Contains(currentBrand))
            {
                availableBrands = new List<Brand>{currentBrand};
            }

            ClientBranding.Instance.UpdateActiveViewModel = false;
            var response =
               _context.Get<IActivity>().UserAccountActions.ShowManufacturerOptions(availableBrands);
            // As with HasValue above, no choice or the unchanged brand does nothing.
            if (response != null && currentBrand != response.Value)
            {
                //make sure that the last brand switch animation is finished before we switch to the next brand
                _context.Get<PresentationController>().BrandSwitchingTask?.Wait();

                currentAssembly.CurrentNavigationHistory.ClearPagesExceptRootPage();
                // The root node is looked up for the group's side and the newly chosen brand. The
                // final argument is true only for the Calibration side.
                var rootNodeId = _context.Get<IToolSelectionClient>().GetRootNodeId(freeFormRelatedItemsGroup.Side, response.Value);
                bool showFiltersOnRootPage = ClientBranding.Instance.SelectedBrand.CanShowFiltersOnRootPage;
                currentAssembly.StartPickingToolItemForFreeForm(freeFormRelatedItemsGroup, rootNodeId, response.Value, showFiltersOnRootPage, freeFormRelatedItemsGroup.Side == AssemblyToolItemSide.Calibration);
            }
        }

        public void EditToolAssemblyManually(IToolAssembly assemblyToEdit)
        {
            // FetchAssemblyInfo is set before editing starts, so it is already in place when
            // StartEditingAssembly runs.
            assemblyToEdit.FetchAssemblyInfo = true;
            assemblyToEdit.StartEditingAssembly();
            IsAssemblyPendingToAddToJob = false;
        }

        /// <summary>
        /// Does nothing for a null result. Every other path either returns early or ends in one
        /// notification.
        /// </summary>
        public void ShowWorkgroupResultError(DataContractsInterface.ICollaborationServiceResult opResult)
        {
            if (opResult == null)
                return;

            string erroMessage;

            switch (opResult.CollaborationOperationResult)
            {
                case CollaborationOperationResult.IncompatibleVersion:
                    erroMessage = Resource.ToolOpenNewVersionNeeded;
                    var config = _context.GetApplicationConfiguration();
                    // On a development server, the user gets only a notification and no download
                    // offer.
                    if (config.ConnectToServerType == ServerType.Development)
                    {
                        MessageHelper.ShowNotification(Resource.Collaboration, Resource.ToolOpenNewVersionNeededDevelopment, StaticImageResource.MyGroupIcon);
                        return;
                    }
                    else
                    {
                        // Yes starts the download and installation and returns. No falls through
                        // to break, so the version message is then shown as a notification.
                        if (MessageHelper.ConfirmUserRequest(erroMessage, Resource.Collaboration))
                        {
                            var controllerActivity = _context.GetControllerActivity();
                            controllerActivity.UserAccountActions.DownloadInstallApplication();
                            return;
                        }
                    }

                    break;
                case CollaborationOperationResult.GenericError:
                case CollaborationOperationResult.FileReadError:
                    erroMessage = Resource.UnknownError;
                    break;
                case CollaborationOperationResult.ToolNotShared:
                    erroMessage = Resource.ToolNotShared;
                    break;
                case CollaborationOperationResult.ToolAlreadyLocked:
                    // When lock info is present, the locking user's display name is put into the
                    // message. Without it, the job-locked text is used instead.
                    erroMessage = opResult.LockInfo != null ? string.Format(Resource.ToolAlreadyLockedShowUserName, opResult.LockInfo.LockedBy.DisplayName) : Resource.JobAlreadyLocked;
                    break;
                case CollaborationOperationResult.UserNotAuthorized:
                    erroMessage = Resource.NotAuthorized;
                    break;
                case CollaborationOperationResult.NotAuthorized:
                    erroMessage = Resource.UserNotInWorkgroup;
                    break;
                default:
                    erroMessage = Resource.UnknownError;
                    break;
            }

            MessageHelper.ShowNotification(Resource.Collaboration, erroMessage,
                StaticImageResource.MyGroupIcon);
        }
    }
}
