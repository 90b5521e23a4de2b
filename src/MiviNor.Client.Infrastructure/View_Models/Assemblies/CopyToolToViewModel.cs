/*
 * Builds the "copy to" menu for a set of tool assemblies and carries out the copy the user picks:
 * to the current job, to a new job, to a library chosen by the source library type, or to other
 * jobs through a dialog. Each copy command checks that AssembliesToCopy is set and starts modal
 * mode. It then runs the user's copy call as a task on TaskScheduler, and its continuation ends
 * modal mode. HandleResult shows a per-assembly result dialog when any item failed, and
 * ToolCopiedEvent is then raised through the dispatcher. Continuations run only when the task
 * completes normally, so a failed copy relies on HandleException, passed as the failure callback,
 * to end modal mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.ImageResources;
using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Assemblies
{
    public abstract class CopyToolToViewModel : NotifyObject, ICopyToolToViewModel
    {
        #region Fields

        /// <summary>
        /// Backing field for ExecuteAsyncTask; ExecuteAsync overwrites it with each task it starts,
        /// so it holds only the latest copy operation.
        /// </summary>
        private Task _executeAsyncTask;

        protected readonly IContext _context;
        protected readonly IActivity _activity;
        /// <summary>
        /// Left null until first read; the TaskScheduler getter then fills it with
        /// TaskScheduler.Default.
        /// </summary>
        protected TaskScheduler _taskScheduler;
        /// <summary>
        /// Reset to false each time the menu items are built.
        /// </summary>
        protected bool _isError;
        protected ToolLibraryType _toolLibrarySource;

        protected Func<long, ToolLibraryType, ICollaborationServiceResult> CopyToolToMyToolAction;

        #endregion //Fields

        #region Properties

        /// <summary>
        /// Lets outside code await or inspect the most recently started copy task.
        /// </summary>
        public Task ExecuteAsyncTask
        {
            get => _executeAsyncTask;
            set => _executeAsyncTask = value;
        }

        /// <summary>
        /// Starts the work through ExecuteAsync_ and records the started task in ExecuteAsyncTask
        /// before returning it.
        /// </summary>
        protected Task<T> ExecuteAsync<T>(Func<T> action, Action failureCallback = null)
        {
            var task = ExecuteAsync_(action, failureCallback);
            ExecuteAsyncTask = task;
            return task;
        }

        protected IAddToolToJobAction AddToolToJobAction { get; }

        public TaskScheduler TaskScheduler
        {
            // Setting a scheduler before a command runs changes where the copy work executes;
            // otherwise it runs on the default scheduler.
            get => _taskScheduler ?? (_taskScheduler = TaskScheduler.Default);
            set => _taskScheduler = value;
        }

        /// <summary>
        /// Rebuilt on every read, so each access returns a new list whose entries reflect the
        /// current job at that moment.
        /// </summary>
        public List<ViewModels.MenuItemViewModel> MenuItems => InitCopyToolToMenuItems();

        #endregion //Properties

        #region Events

        public event ToolCopiedEventHandler ToolCopiedEvent;

        #endregion //Events

        #region Constructors

        /// <summary>
        /// addToolToJobAction may be null; it is only handed on to the AddToolToViewModel opened
        /// for other jobs.
        /// </summary>
        protected CopyToolToViewModel(IContext context, IActivity activity, ToolLibraryType toolLibraryType, IAddToolToJobAction addToolToJobAction = null)

        {
            _context = context;
            _activity = activity;
            _toolLibrarySource = toolLibraryType;
            AddToolToJobAction = addToolToJobAction;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Items are added in a fixed order: current job (conditional), new job, one library entry
        /// chosen by source type, other jobs. For example, a MyWorkholdingsLibrary source with an
        /// active ordinary current job yields four items. A source type not listed in the switch
        /// gets no library entry, which leaves two or three items.
        /// </summary>
        protected virtual List<ViewModels.MenuItemViewModel> InitCopyToolToMenuItems()
        {
            var results = new List<ViewModels.MenuItemViewModel>();
            _isError = false;
            var currentJob = _context.GetCurrentJob();
            if (currentJob != null && !(currentJob is ITempJob))
            {
                // The current-job entry needs a job that is neither a temporary job nor a
                // MyToolJob and whose Info.IsActive equals true.
                if (currentJob is MyToolJob == false && currentJob.Info.IsActive == true)
                {
                    results.Add(new ViewModels.MenuItemViewModel
                    {
                        UniqueId = "CurrentJobId",
                        Name = Resource.CurrentJobCaption,
                        Image = StaticImageResource.Briefcase,
                        IsEnabled = true,
                        Visible = true,
                        SelectedCommand = new SimpleCommand(AddToolToCurrentJob)
                    });
                }
            }

            results.Add(new ViewModels.MenuItemViewModel
            {
                UniqueId = "NewJobId",
                Name = Resource.NewJob,
                Image = StaticImageResource.BriefcaseAdd,
                IsEnabled = true,
                Visible = true,
                SelectedCommand = new SimpleCommand(AddToolToNewJob)
            });

            switch (_toolLibrarySource)
            {
                case ToolLibraryType.ToolLibrary:
                case ToolLibraryType.MyToolsLibrary:
                    results.Add(new ViewModels.MenuItemViewModel
                    {
                        UniqueId = "MyToolsId",
                        Name = Resource.MyToolsLibraryCaption,
                        Image = StaticImageResource.MyToolsLibraryIcon,
                        IsEnabled = true,
                        Visible = true,
                        SelectedCommand = new SimpleCommand(AddToolToMyToolsLibrary)
                    });
                    break;
                // Both library entries share AddToolToMyToolsLibrary; the target reported
                // afterwards comes from GetSelectedTarget, which uses the same source type.
                case ToolLibraryType.MyWorkholdingsLibrary:
                    results.Add(new ViewModels.MenuItemViewModel
                    {
                        UniqueId = "MyWorkholdingsId",
                        Name = Resource.MyWorkholdingsCaption,
                        Image = StaticImageResource.MyWorkholdingsIcon,
                        IsEnabled = true,
                        Visible = true,
                        SelectedCommand = new SimpleCommand(AddToolToMyToolsLibrary)
                    });
                    break;
            }

            results.Add(new ViewModels.MenuItemViewModel
            {
                UniqueId = "OtherJobsId",
                Name = Resource.OtherJobsCaption,
                Image = StaticImageResource.PlusIcon,
                IsEnabled = true,
                Visible = true,
                SelectedCommand = new SimpleCommand(AddToolToOtherJobs)
            });

            return results;
        }

        /// <summary>
        /// Performs no copy itself; it opens an AddToolToViewModel dialog, and nothing is shown
        /// when no IWindowPopupService can be resolved.
        /// </summary>
        protected virtual void AddToolToOtherJobs(object obj)
        {
            if (AssembliesToCopy == null)
                return;

            var addToolToViewModel = new AddToolToViewModel(_context, _activity, true, AddToolToJobAction);
            var visibilityService = _context.Get<IWindowPopupService>();
            visibilityService?.ShowDialog(addToolToViewModel);
        }

        protected virtual void AddToolToMyToolsLibrary(object obj)
        {
            if (AssembliesToCopy == null)
                return;

            // Resolved on the calling thread so the continuation can raise the event through it.
            var dispatcher = _context.Get<IDispatcherContext>();
            _activity.ApplicationActions.StartModalMode(true, Resource.Copying);

            ExecuteAsync(() => _context.GetUser().CopyToolsToToolLibrary(AssembliesToCopy.Select(x => x.Info.Id).ToList()), HandleException)
                .ContinueWith(t =>
                {
                    _activity.ApplicationActions.EndModalMode();
                    // A null result list counts as success in HandleResult, so the event then
                    // reports success with id 0.
                    var assemblyCopiedSuccessful = HandleResult(t.Result, Resource.MyToolsLibraryCaption);
                    if (assemblyCopiedSuccessful)
                    {
                        dispatcher.Invoke(() =>
                        {
                            long id = 0;
                            // The reported assembly id is the first result's ToolAssemblyId, or 0
                            // when AnyOpt finds no results.
                            if (t.Result.AnyOpt())
                            {
                                id = t.Result[0].ToolAssemblyId;
                            }
                            ToolCopiedEvent?.Invoke(this, new CopiedToolResultInfo(GetSelectedTarget(), false, null, id));
                        });
                    }
                    else
                    {
                        dispatcher.Invoke(() =>
                        {
                            ToolCopiedEvent?.Invoke(this, new CopiedToolResultInfo(GetSelectedTarget(), true, null));
                        });
                    }

                }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// The task is created cold and started explicitly so it runs on the TaskScheduler property
        /// rather than wherever Task.Run would place it.
        /// </summary>
        protected Task<T> ExecuteAsync_<T>(Func<T> action, Action failureCallback = null)
        {
            var task = new Task<T>(action);
            task.Start(TaskScheduler);
            task.LogExceptions(() =>
            {
                //caller handles errors
                failureCallback?.Invoke();
            });

            return task;
        }

        /// <summary>
        /// Creates an empty job first and then copies into it. If job creation returns null, the
        /// task yields null; the continuation then sees job == null and reports an error without
        /// showing any dialog.
        /// </summary>
        protected virtual void AddToolToNewJob(object obj)
        {
            if (AssembliesToCopy == null)
                return;

            var dispatcher = _context.Get<IDispatcherContext>();
            _activity.ApplicationActions.StartModalMode(true, Resource.Copying);
            // Written inside the background task and read in the continuation, which runs only
            // after that task has finished.
            var isNewJobDeleted = false;
            IJob job = null;

            ExecuteAsync(() =>
            {
                var user = _context.GetUser();
                job = user.AddJob(new JobInfo(), false);
                if (job == null)
                    return null;

                var result = user.CopyToolsToJob(AssembliesToCopy.Select(x => x.Info.Id).ToList(), job.Info.Id);
                // The new job is deleted only when every result failed. With three assemblies and
                // one success, the job is kept, HandleResult returns false, and the event reports
                // an error without the job.
                if (result.AnyOpt() && result.All(x => x.CollaborationOperationResult != CollaborationOperationResult.Success))
                {
                    user.DeleteJob(job.Info);
                    isNewJobDeleted = true;
                }

                return result;
            }, HandleException)
            .ContinueWith(t =>
            {
                _activity.ApplicationActions.EndModalMode();
                // After deletion the dialog caption uses the generic new-job text because the
                // deleted job's title no longer refers to an existing job.
                var assemblyCopiedSuccessful = job != null && HandleResult(t.Result, isNewJobDeleted ? Resource.NewJob : job.Info.Title);
                if (assemblyCopiedSuccessful)
                {
                    dispatcher.Invoke(() =>
                    {
                        ToolCopiedEvent?.Invoke(this, new CopiedToolResultInfo(SelectedTarget.NewJob, false, job));
                    });
                }
                else
                {
                    dispatcher.Invoke(() =>
                    {
                        ToolCopiedEvent?.Invoke(this, new CopiedToolResultInfo(SelectedTarget.NewJob, true));
                    });
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Raises the event on the calling thread, without going through the dispatcher.
        /// </summary>
        protected virtual void OnToolCopied(SelectedTarget target, bool isError = false, IJob job = null, long assemblyId = 0)
        {
            ToolCopiedEvent?.Invoke(this, new CopiedToolResultInfo(target, isError, job, assemblyId));
        }

        /// <summary>
        /// The user and the current job are captured when the command runs, so switching jobs
        /// during the copy does not change the target.
        /// </summary>
        protected virtual void AddToolToCurrentJob(object obj)
        {
            if (AssembliesToCopy == null)
                return;

            _activity.ApplicationActions.StartModalMode(true, Resource.Copying);
            var user = _context.GetUser();
            var currentJob = _context.GetCurrentJob();

            ExecuteAsync(() =>
            {
                if (currentJob == null)
                    return null;

                return user.CopyToolsToJob(AssembliesToCopy.Select(x => x.Info.Id).ToList(), currentJob.Info.Id);
            }, HandleException)
            .ContinueWith(t =>
            {
                _activity.ApplicationActions.EndModalMode();
                var dispatcher = _context.Get<IDispatcherContext>();
                var assemblyCopiedSuccessful = HandleResult(t.Result, currentJob.Info.Title);
                if (assemblyCopiedSuccessful)
                {
                    // The refresh request is made in both branches, so a partially failed copy
                    // still marks the current job's assemblies for refresh.
                    _context.GetCurrentJob().RequireAssembliesRefresh();
                    dispatcher.Invoke(() =>
                    {
                        ToolCopiedEvent?.Invoke(this, new CopiedToolResultInfo(SelectedTarget.CurrentJob, false, currentJob));
                    });
                }
                else
                {
                    _context.GetCurrentJob().RequireAssembliesRefresh();
                    dispatcher.Invoke(() =>
                    {
                        ToolCopiedEvent?.Invoke(this, new CopiedToolResultInfo(SelectedTarget.CurrentJob, true));
                    });
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Maps the source library to the target reported in ToolCopiedEvent; any unlisted source
        /// falls back to CurrentJob.
        /// </summary>
        protected SelectedTarget GetSelectedTarget()
        {
            switch (_toolLibrarySource)
            {
                case ToolLibraryType.ToolLibrary:
                case ToolLibraryType.MyToolsLibrary:
                    return SelectedTarget.MyToolsLibrary;

                case ToolLibraryType.MyWorkholdingsLibrary:
                    return SelectedTarget.MyWorkholdingsLibrary;

                default:
                    return SelectedTarget.CurrentJob;
            }
        }

        /// <summary>
        /// Returns true when opResults is null or every entry succeeded. Otherwise it builds one
        /// message per assembly in AssembliesToCopy and shows them in a result dialog on the
        /// dispatcher, then returns false. formatString fills the caption, for example a job title
        /// or library caption.
        /// </summary>
        private bool HandleResult(List<ICollaborationServiceResult> opResults, string formatString)
        {
            var dispatcher = _context.Get<IDispatcherContext>();
            if (opResults != null)
            {
                var assembliesFailureCount = opResults.Any(r => r.CollaborationOperationResult != CollaborationOperationResult.Success);
                if (assembliesFailureCount)
                {
                    // Inform the user that the assemblies were not copied successfully.
                    var messageList = new List<RequestResultMessageViewModel>();
                    foreach (var assembly in AssembliesToCopy)
                    {
                        // Only the first result with a matching ToolAssemblyId is considered; an
                        // assembly with no matching result is listed as a success.
                        var result = opResults.FirstOrDefault(r => r.ToolAssemblyId == assembly.Info.Id);
                        if (result != null && result.CollaborationOperationResult != CollaborationOperationResult.Success)
                        {
                            var errorMessage = DataHelper.GetCollaborationErrorMessage(result);
                            messageList.Add(new RequestResultMessageViewModel(RequestResultMessageType.Error, string.Format(Resource.AssemblyCopyFailed, assembly.Info.Title, errorMessage)));
                        }
                        else
                        {
                            messageList.Add(new RequestResultMessageViewModel(RequestResultMessageType.Success, string.Format(Resource.AssemblyCopiedSuccessful, assembly.Info.Title)));
                        }
                    }

                    var allAssemblyFailureCount = opResults.All(x => x.CollaborationOperationResult != CollaborationOperationResult.Success);
                    // If all the assemblies were not copied successfully ("All " + formatString + caption), otherwise ("Few " + formatString + caption).

                    var resultCaption = allAssemblyFailureCount ? Resource.AllAssembliesCopyFailed : Resource.FewAssembliesCopyFailed;
                    // With two of three failing, the "few failed" caption is used; with all three
                    // failing, the "all failed" caption.
                    var resultDialogCaption = string.Format(resultCaption, formatString);

                    dispatcher.Invoke(() =>
                    {
                        var resultDisplay = new ResultDisplayViewModel(resultDialogCaption, messageList);
                        _context.Get<IWindowPopupService>().ShowDialog(resultDisplay);
                    });
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Passed as the failure callback because the OnlyOnRanToCompletion continuations that
        /// normally end modal mode are skipped when the copy task fails.
        /// </summary>
        protected void HandleException()
        {
            _activity.ApplicationActions.EndModalMode();
        }

        #endregion //Methods

        #region Properties

        /// <summary>
        /// Must be set before a copy command runs; while it is null every command returns without
        /// doing anything. Copies are requested by each assembly's Info.Id.
        /// </summary>
        public List<IToolAssembly> AssembliesToCopy { get; set; }
        #endregion

    }
}
