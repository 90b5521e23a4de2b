/*
 * Builds the edit-job screen model for one job. It makes the job the session user's current job,
 * creates a JobDetailsViewModel bound to it, registers that view model with the workflow
 * aggregator, and fills a left-side menu. Entries for job information, workholding, tools and
 * features are added only when the details view model lists them as visible menu bar items; two
 * fixed entries send a copy of the job and download a report as Excel or PDF. Clicking a section
 * entry runs that item's click action on a long-running task, and a shared flag ignores further
 * clicks until the task ends. The model is then initialized to show the requested subview.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.Export;
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Services.Proxy;
using MiviNor.CommonMobile.Events;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.DrateDex;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.MobilePresenters.Presenters.Jobs;

namespace MiviNor.CommonMobile.Presenters.User
{
    public class EditJobMasterDetailPresenter
    {
        private ISession _session;
        private readonly TinyIoC.IIocContainer _container;
        private readonly IWorkflowAggregator _workflowAggregator;
        private readonly NavigationBarModelProducer2 _navigationBarModelProducer;

        public EditJobMasterDetailPresenter(ISession session, TinyIoC.IIocContainer container, IWorkflowAggregator workflowAggregator, NavigationBarModelProducer2 navigationBarModelProducer)

        {
            _session = session;
            _container = container;
            _workflowAggregator = workflowAggregator;
            _navigationBarModelProducer = navigationBarModelProducer;
        }

        /// <summary>
        /// Waits for the job task and builds the model in its continuation; if the job task
        /// faulted, reading Result rethrows, so the returned task faults as well.
        /// </summary>
        public Task<EditPresenterViewModel> CreateModelAsync(Task<IJob> job, EditJobSubviewType editJobSubviewType)
        {
            return job.ContinueWith(x => CreateModel(x.Result, editJobSubviewType));
        }

        public Task<EditPresenterViewModel> CreateModelAsync(IJob job, EditJobSubviewType editJobSubviewType)
        {
            // Wraps the synchronous CreateModel in a task through TaskHelper, for callers that
            // already hold the job.
            return TaskHelper.StartNewFromCreateModel(() => CreateModel(job, editJobSubviewType));
        }

        private ClientBrandingItem Brand => _container.Resolve<ClientBrandingItem>();

        /// <summary>
        /// An item is shown only when it exists, is marked visible and is one of the details view
        /// model's current MenuBarItems, so a visible item the details view model does not list
        /// stays hidden.
        /// </summary>
        private bool ShouldDisplayMenuItem(JobDetailsViewModel dalViewModel, MenuBarItemViewModel menuItem)
        {
            return menuItem != null && menuItem.Visible && dalViewModel.MenuBarItems.Contains(menuItem);
        }

        /// <summary>
        /// Shared by the commands of every section entry: it is true while a click action's loading
        /// task runs, so during that time a click on any section entry does nothing.
        /// </summary>
        private bool _isClickActionInProcess;

        public EditPresenterViewModel CreateModel(IJob job, EditJobSubviewType editJobSubviewType)
        {
            Logger.Log.Info("EditJobMasterDetailPresenter, User: {0}", _session.Info.User.Info.Id);
            // The session's current job is replaced before any model for it is built.
            _session.Info.User.CurrentJob = job;

            var menu = _container.Resolve<EditPresenterViewModel>();

            menu.DalViewModel = new JobDetailsViewModel(_workflowAggregator.ApplicationContext,null,null)
            {
                Job = job
            };
            // Registered before the menu entries are added; those entries read item view models
            // from this same instance.
            _workflowAggregator.SetActiveViewModelForDal(menu.DalViewModel);


            menu.Header = Resource.Job;
            menu.Menu = new List<SplitViewMenuItem>();

            // The order of these calls sets the menu order: job information, workholding, tools
            // and features, then the two fixed entries. Each section is skipped when its item is
            // null or not displayable.
            AddMenuItem(menu, menu.DalViewModel.__jobInformationItemViewModel, typeof(EditJobTabPresenter.Model));
            AddMenuItem(menu, menu.DalViewModel.__workholdingListViewModel,
                typeof(WorkholdingAssemblySummaryMobileViewModel));
            AddMenuItem(menu, menu.DalViewModel.__toolsListItemViewModel, typeof(ToolAssemblySummaryMobileViewModel));
            AddMenuItem(menu, menu.DalViewModel.__jobFeatureListItemViewModel,
                typeof(FeaturesForJobPresenter.Model));

            menu.Menu.Add(new SplitViewMenuItem
            {
                Description = Resource.SendJobToDescription,
                Title = Resource.SendCopyTo,
                Image = "/Icons/FromDesktop/sendjobbriefcase.png",
                IsActive = false,
                Command = (s) =>
                {
                    // The activity is resolved from the details view model when the entry is
                    // clicked, not when the menu is built; the job info is saved before the job is
                    // sent.
                    var activity = menu.DalViewModel.Get<IActivity>();
                    activity.JobActions.SaveJob(job.Info);
                    activity.JobActions.SendJob(job, null);
                }
            });
            // This entry has no command of its own. GetSubmenuItems builds a new list on each
            // call, and each choice only raises the model's download event with its format, so the
            // handler of that event does the download.
            menu.Menu.Add(new SplitViewMenuItem
            {
                Description = Resource.DownloadReportDescription,
                Title = Resource.DownloadReport,
                GetSubmenuItems = () => new List<TaskPanelSubmenuItem>
                {
                    new TaskPanelSubmenuItem(Resource.DownloadReportAsExcel, "/Icons/FromDesktop/excel.png", s =>
                    {
                        menu.OnOnDownloadReportPressed(s, ReportDownloadFileFormat.Excel);
                    }),
                    new TaskPanelSubmenuItem(Resource.DownloadReportAsPdf, "/Icons/FromDesktop/pdf.png", s =>
                    {
                        menu.OnOnDownloadReportPressed(s, ReportDownloadFileFormat.Pdf);
                    }),
                },
                Image = "/Icons/FromDesktop/download.png",
                IsActive = false,

            });

            // Runs last, after DalViewModel and the whole menu exist. It throws
            // ArgumentOutOfRangeException for a subview type it does not handle.
            menu.Initialize(null, job, editJobSubviewType);
            return menu;
        }

        /// <summary>
        /// Each section entry carries the model type its section shows, but its command does not
        /// switch views itself; it runs the menu bar item's own click action.
        /// </summary>
        private void AddMenuItem(EditPresenterViewModel menu, MenuBarItemViewModel menuItem, Type modelType)
        {
            if (menuItem == null)
            {
                return;
            }
            if (ShouldDisplayMenuItem(menu.DalViewModel, menuItem))
            {
                var tmp = new SplitSubViewMenuItem(modelType)
                {
                    Title = menuItem.Name,
                    Description = menuItem.Description,
                    Image = menuItem.Image.Url,
                    Command = o =>
                    {
                        if (_isClickActionInProcess)
                        {
                            return;
                        }
                        _isClickActionInProcess = true;
                        // The loading message is set before the task starts, so it applies from
                        // the moment of the click.
                        menu.LoadingMessage = Resource.LoadingData;
                        menu.LoadingTask = TaskHelper.StartNewLongRunning(() =>
                        {
                            // For every section except job information, screen switching to job
                            // info is disabled once before the click action runs.
                            if (menuItem != menu.DalViewModel.__jobInformationItemViewModel)
                            {
                                _workflowAggregator.PresentationController.DisableScreenSwitchingToJobInfoOnce();
                            }
                            menuItem.ClickAction(menuItem);
                        });
                        Logger.Log.Debug("EJMDP.ClickedCommand set LoadingTask");
                        // The flag is cleared in a continuation of the loading task rather than
                        // inside it, so it stays set until the click action has returned.
                        TaskHelper.ContinueWithSynchronously(menu.LoadingTask, (x) => _isClickActionInProcess = false);
                    }
                };
                menu.Menu.Add(tmp);
            }
        }
    }
}
