/*
 * Lists the template jobs under the industry-solution node held by the activity's search handle,
 * and lets the user open one as their current job. UpdateData calls FetchNodes, which either
 * replaces NodesCollection and returns null, or returns a message view model (no results, or an
 * exception) that UpdateData hands back with false. OpenCommand is enabled only while a template
 * is selected. It records an analytics event and runs HandleJobTemplateClick, which may ask a
 * guest to sign in and ask the user to confirm replacing their job. The template is then copied on
 * a background task, and on the dispatcher the copy becomes the user's current job and is added to
 * the handle's navigation history.
 */
using System.Linq;
using System.Threading;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Factories;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.DataViewModels;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Mcd;
using MiviNor.Interface;
using MiviNor.Interface.IndustrySolution;
using MiviNor.Interface.Provider;
using MiviNor.Common.ClientLocalizableResources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MiviNor.Client.Infrastructure.View_Models.IndustrySolution
{
    public class IndustrySolutionTemplatesViewModel : ActivityViewModel, IIndustrySolutionSearchListViewModel, ISupportsDataUpdate
    {
        private readonly IContext _context;
        private CancellationTokenSource _cancellationTokenSource;
        private Brand CurrentBrand { get; set; }
        private readonly IActivity _activity;
        /// <summary>
        /// Supplied at construction and used here only for the English name sent with analytics;
        /// FetchNodes takes its node from the search handle instead.
        /// </summary>
        private readonly IIndustrySolutionSourceInfo _leafNodesourceInfo;
        public ObservableCollection<IndustrySolutionJobTemplateViewModel> NodesCollection { get; set; }
        private IndustrySolutionJobTemplateViewModel _selectedJobTemplate;
        private SimpleCommand _openCommand;

        public IndustrySolutionJobTemplateViewModel SelectedJobTemplate
        {
            get
            {
                return _selectedJobTemplate;
            }
            set
            {
                SetProperty(ref _selectedJobTemplate, value, () => SelectedJobTemplate);
            }
        }

        /// <summary>
        /// Returns null on success and a message view model otherwise. A missing handle, or a
        /// handle whose Pointer is not an IIndustrySolutionSourceInfo, also returns null without
        /// touching NodesCollection, so UpdateData still reports true.
        /// </summary>
        private object FetchNodes()
        {
            try
            {
                var industrySolutionHandle = _activity.SearchActions.GetIndustrySolutionHandle();

                if (industrySolutionHandle == null)
                {
                    return null;
                }
                var dataProvider = _context.GetProvider<IIndustrySolutionDataProvider>();
                var industrySolutionSourceInfo = industrySolutionHandle.Pointer as IIndustrySolutionSourceInfo;

                if (industrySolutionSourceInfo == null)
                {
                    return null;
                }

                var templatedJobs = dataProvider.ListTemplateJobs(industrySolutionSourceInfo.NodeId);

                // If ListTemplateJobs returned null, Any would throw ArgumentNullException, which
                // the catch below turns into an exception message.
                if (!templatedJobs.Any())
                {
                    return DataToViewModelFactory.CreateNoResultsNotificationMessageViewModel();
                }

                // A new collection instance replaces the old one instead of being cleared, so
                // bound views see it only after UpdateData raises the NodesCollection change.
                NodesCollection = new ObservableCollection<IndustrySolutionJobTemplateViewModel>(
                    CreateIndustrySolutionJobTemplateViewModels(templatedJobs, _context));
                return null;
            }
            catch (Exception ex)
            {
                // The exception is recorded and converted into a message view model, so UpdateData
                // reports false instead of propagating the exception.
                ExceptionsCollector.Add(ex);
                return new Client.Infrastructure.ViewModels.ExceptionMessageViewModel();
            }
        }

        // Creates corresponding view models from the preceding info member collection in parallel.
        private IEnumerable<IndustrySolutionJobTemplateViewModel> CreateIndustrySolutionJobTemplateViewModels(
            IList<IJob> templatedJobs, IContext context = null)
        {
            // AsOrdered keeps the view models in the same order as templatedJobs despite parallel
            // construction. The query is deferred and actually runs when the ObservableCollection
            // constructor enumerates it.
            return templatedJobs.AsParallel().AsOrdered().Select(p =>
                {
                    return new IndustrySolutionJobTemplateViewModel(context, p);
                });
        }

        public SimpleCommand OpenCommand
        {
            get
            {
                // Created once on first read. CanExecute mirrors the null check in OnOpenJob, so
                // selecting or clearing a template changes whether the command is available.
                return _openCommand ?? (_openCommand = new SimpleCommand(OnOpenJob, (param) => SelectedJobTemplate != null));
            }
        }

        private void OnOpenJob(object data)
        {
            // Guards direct Execute calls that bypass CanExecute.
            if (SelectedJobTemplate == null)
            {
                return;
            }

            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.ViewIndustryTemplateJob, AnalyticsActivityName.Search, _leafNodesourceInfo.NameEnglish);

            HandleJobTemplateClick(SelectedJobTemplate.Job);
        }

        private void HandleJobTemplateClick(IJob job)
        {
            var user = GetUser();
            var currentJob = GetCurrentJob();

            // A null user skips this check. For a guest, GetUser is called again after SignIn, and
            // the method stops if the user is still a guest, for example when sign-in was
            // dismissed.
            if (user != null && user.IsGuest)
            {
                _activity.UserAccountActions.SignIn(false);
                if (GetUser().IsGuest)
                {
                    return;
                }
            }

            // Three cases. If the current job is itself a template job, the activity's check
            // decides whether to continue. If it is a real job (not ITempJob), the user must
            // confirm, and a shared job is unlocked. With no current job, or a temporary one, the
            // copy starts directly.
            if (currentJob != null && currentJob.IsIndustrySolutionTemplateJob)
            {
                if (!_activity.JobActions.CheckForIndustrialSolutionTemplateJob(currentJob))
                {
                    return;
                }
            }
            else if (currentJob != null && !(currentJob is ITempJob))
            {
                if (!MessageHelper.ConfirmUserRequest(Resource.AddTemplateJobToUsersJobWarning, Resource.SearchByIndustry))
                {
                    return;
                }
                // IsShared is nullable; only an explicit true triggers the unlock, and null counts
                // as not shared.
                if (currentJob.Info.IsShared == true)
                {
                    // The unlock is queued and not awaited, so the copy below starts without
                    // waiting for it. The job id is read from the user's CurrentJob when the
                    // unlock actually runs.
                    ExecuteAsync(() =>
                    {
                        _context.GetProvider<IWorkgroupDataProvider>().UnLockJob(_context.GetUser().CurrentJob.Info.Id);
                    });
                }
            }
            CopyJobTemplateToUsersJobAsync(job);
        }

        /// <summary>
        /// Copies the job template to users CurrentJob asynchronously.
        /// Browses the job in the job tab.
        /// </summary>
        /// <param name="job">The job</param>
        private void CopyJobTemplateToUsersJobAsync(IJob job)
        {
            // A fresh token source on every call. The wait indicator shown next is hidden both in
            // the completion callback and in the last callback passed to ExecuteAsync.
            _cancellationTokenSource = new CancellationTokenSource();

            _activity.ApplicationActions.ShowWait(Resource.LoadingJob);

            this.ExecuteAsync(_cancellationTokenSource.Token,
                () =>
                {
                    var user = GetUser();
                    // The copy runs on the background part of ExecuteAsync; a null result leaves
                    // the user's current job unchanged.
                    return user.CopyTemplateJobToCurrentUser(job.Info.Id);
                },
                (tok, copiedJob) =>
                {
                    //Current job of the user is set to the template job

                    if (copiedJob != null)
                    {
                        //Browse the job in the jobs tab.
                        GetDispatcherContext().BeginInvoke(() =>
                        {
                            // The handle is fetched again at dispatch time rather than captured
                            // when the click started.
                            var handle = _activity.SearchActions.GetIndustrySolutionHandle();
                            // The flag is cleared before CurrentJob is assigned, and the history
                            // page is then added explicitly with AddHistoryPage.
                            copiedJob.UpdateHistoryNavigation = false;
                            GetUser().CurrentJob = copiedJob;
                            handle.CurrentNavigationHistory.AddHistoryPage(copiedJob,false);
                        });
                    }

                    _activity.ApplicationActions.HideWait();
                }, Resource.LoadingJob, () => { _activity.ApplicationActions.HideWait(); });
        }

        /// <summary>
        /// Returns false with messageViewModel set when FetchNodes produced a message. Otherwise it
        /// raises the NodesCollection change and returns true, even if the collection was left
        /// unchanged.
        /// </summary>
        public bool UpdateData(out object messageViewModel, CancellationTokenSource cancellationTokenSource = null)
        {
            messageViewModel = null;
            var nodes = FetchNodes();

            if (nodes != null)
            {
                messageViewModel = nodes;
                return false;
            }

            RaisePropertyChanged(() => NodesCollection);

            return true;
        }

        public bool SupportsOwnBusyIndicator
        {
            get { return false; }
        }

        public IndustrySolutionTemplatesViewModel(IApplicationContext context, IIndustrySolutionSourceInfo leafNodesourceInfo)
            : base(context)
        {
            _context = context;
            _leafNodesourceInfo = leafNodesourceInfo;
             // The brand is captured once at construction.
             CurrentBrand = GetApplicationSettings().CurrentBrand;
            WaitMessage = Resource.LoadingJobTemplates;
            _activity = this.Get<IActivity>();
        }

        public override void Enter(object obj)
        {
            // Uses the leaf node's English name, so the analytics label does not depend on the UI
            // language.
            AppAnalyticsSession.Instance.AnalyticsManager.TrackPageView(AnalyticsActivityName.Search, _leafNodesourceInfo.NameEnglish);
            // Brand switching is disabled on entry; Leave assigns the same false value.
            _activity.ApplicationActions.CanSwitchBrand = false;
        }

        public override void Leave()
        {
            _activity.ApplicationActions.CanSwitchBrand = false;
        }
    }
}
