/*
 * Decides whether a requested screen switch may go ahead and performs the teardown around it.
 * AboutToShowNewScreen runs the steps in order: a cancel check against _lastScreenArguments, a job
 * update for EditJob requests, replacing _lastScreenArguments, closing and disposing the current
 * view model, then setting the branding flag. _lastScreenArguments is the only state kept between
 * calls. It must still hold the old screen while the cancel check runs.
 */
using System;
using System.Threading.Tasks;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Events;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using TinyIoC;

namespace MiviNor.MobilePresenters
{
    public class ScreenSwitchManager
    {
        private readonly IWorkflowAggregator _workflowAggregator;
        private readonly IMessageBox _messageBox;
        private IScreenArguments _lastScreenArguments;
        public IScreenArguments LastScreenArguments
        {
            get { return _lastScreenArguments; }
            set { _lastScreenArguments = value; }
        }

        public ScreenSwitchManager(IIocContainer container, IWorkflowAggregator workflowAggregator, IMessageBox messageBox)
        {
            _workflowAggregator = workflowAggregator;
            _messageBox =  messageBox;
        }

        /// <summary>
        /// Returns true when the switch goes ahead. It returns false when the switch is cancelled
        /// or any step throws, and exceptions go to Bootstrapper.HandleException instead of
        /// reaching the caller.
        /// </summary>
        public async Task<bool> AboutToShowNewScreen(IScreenArguments newPageArguments)
        {
            try
            {
                // Captured before the field is overwritten, so the close step still knows which
                // screen is being left.
                IScreenArguments lastScreenArguments = _lastScreenArguments;

                bool shouldCancelNewScreen = await ShouldCancelNewScreen(newPageArguments);
                if (shouldCancelNewScreen)
                {
                    return false;
                }
                UpdateOrderRelatedStuff(newPageArguments);
                // Assigned only after the cancel check, which reads the field as the old screen.
                // It is assigned before SetFlagsForNewlyOpenedScreen, which reads it as the new
                // one.
                _lastScreenArguments = newPageArguments;
                await CloseCurrentViewModel(newPageArguments, lastScreenArguments);
                SetFlagsForNewlyOpenedScreen();
                return true;
            }
            catch (Exception ex)
            {
                Bootstrapper.HandleException(ex);
                return false;
            }
        }

        private void SetFlagsForNewlyOpenedScreen()
        {
            // Branding UI is on only when the new screen is the start screen.
            _workflowAggregator.DalBranding.IsBrandingUIEnabled = _lastScreenArguments is StartScreenArguments;
        }

        private void UpdateOrderRelatedStuff(IScreenArguments newPageArguments)
        {
            EditJobScreenArguments editJobScreenArguments = newPageArguments as EditJobScreenArguments;
            if (editJobScreenArguments != null)
            {
                // The continuation is not awaited, so the switch carries on without waiting for
                // the job. When the Task completes, its job becomes the current job and a
                // cart-updated event is published.
                TaskHelper.ContinueWithSynchronously(editJobScreenArguments.Job, x =>
                {
                    IJob newJob = x.Result;
                    IJob oldJob = _workflowAggregator.User.CurrentJob;
                    _workflowAggregator.User.CurrentJob = newJob;
                    EventAggregator.Hub.Publish(new OnShoppingCartUpdatedEvent(this));
                });
            }
        }

        /// <summary>
        /// Returns true to cancel. Trace: leaving ProductView for ShoppingCart while an assembly is
        /// pending and the user cannot leave makes the lambda return false, so this returns true.
        /// With nothing pending, the switch proceeds.
        /// </summary>
        private async Task<bool> ShouldCancelNewScreen(IScreenArguments newPageArguments)
        {
            if (!NewPageLeadsToClosingAssembly(newPageArguments))
            {
                return false;
            }

            // The pending-assembly check runs on a thread-pool thread through Task.Run.
            var result = await Task.Run(() =>
            {
                if (_workflowAggregator.Activity.AssemblyActions.IsAssemblyPendingToAddToJob)
                {
                    if (!_workflowAggregator.Activity.AssemblyActions.CanUserLeaveAsssemblyPageWithoutAddingAssemblyToJob())
                    {
                        return false;
                    }
                }
                return true;
            });

            if (!result)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Closes against the stored last arguments without changing them.
        /// </summary>
        public async Task CloseCurrentViewModel(IScreenArguments newPageArguments = null)
        {
            await CloseCurrentViewModel(newPageArguments, _lastScreenArguments);
        }

        private async Task CloseCurrentViewModel(IScreenArguments newPageArguments, IScreenArguments lastScreenArguments)
        {
            // Only an IClosingAwareModel is closed. WasClosed is set before Close, so a later call
            // does not close the same model twice.
            IClosingAwareModel closingAware = _workflowAggregator.CurrentViewModel as IClosingAwareModel;
            if (closingAware != null && !closingAware.WasClosed)
            {
                closingAware.WasClosed = true;
                Task closePage = closingAware.Close();
                // The loading indicator starts only while the close Task is still running.
                if (!closePage.IsCompleted && !closePage.IsCanceled && !closePage.IsFaulted)
                {
                    _workflowAggregator.StartLoading(closePage);
                }
                try
                {
                    // Failures from Close are swallowed here so that disposal below still runs.
                    await closePage;
                }
                catch (Exception)
                {
                }
            }
            // Disposal runs on every call, whether or not the model is closing-aware or was
            // already closed.
            DisposeCurrentViewModel();
        }

        private void DisposeCurrentViewModel()
        {
            IDisposable disposable = _workflowAggregator.CurrentViewModel as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// True only when the old screen is one of five assembly-related types and the new one is
        /// among thirteen listed destinations. Example: ProductView to ShoppingCart gives true.
        /// ProductView to AssemblyView, or Start to anything, gives false.
        /// </summary>
        private bool NewPageLeadsToClosingAssembly(IScreenArguments newPage)
        {
            IScreenArguments oldScreen = _lastScreenArguments;
            if (oldScreen is AssemblyViewScreenArguments ||
                oldScreen is RelatedTreeScreenArguments ||
                oldScreen is ProductViewScreenArguments ||
                oldScreen is RelatedProductViewScreenArguments ||
                oldScreen is TreeScreenArguments)
            {
                if (newPage is UserPreferencesScreenArguments ||
                    newPage is ListJobsScreenArguments ||
                    newPage is StartScreenArguments ||
                    newPage is QuickSearchScreenArguments ||
                    newPage is SignOutScreenArguments ||
                    newPage is TreeRootScreenArguments ||
                    newPage is MachinesListScreenArguments ||
                    newPage is MyToolsScreenArguments ||
                    newPage is EditJobScreenArguments ||
                    newPage is MyWorkholdingsScreenArguments ||
                    newPage is FeaturePageScreenArguments ||
                    newPage is OrderManagementScreenArguments ||
                    newPage is ShoppingCartScreenArguments)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
