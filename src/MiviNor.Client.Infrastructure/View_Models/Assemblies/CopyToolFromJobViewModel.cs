/*
 * Copies tool assemblies out of a job to one of several targets: the user's library, a new job,
 * the current job, or other jobs chosen in a dialog. Each path enters a modal copying state and
 * runs the work through ExecuteAsync with HandleException. A continuation then ends the modal
 * state and reports on the dispatcher through OnToolCopied. For the library, new-job and
 * current-job paths, that continuation runs only when the task ran to completion. _isError is
 * cleared before each run and passed to OnToolCopied afterward.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.Client.Infrastructure.View_Models.Assemblies
{
    public class CopyToolFromJobViewModel : CopyToolToViewModel
    {
        public CopyToolFromJobViewModel(IContext context, IActivity activity, ToolLibraryType toolLibraryType,
            IAddToolToJobAction addToolToJobAction) : base(context, activity, toolLibraryType, addToolToJobAction)
        {
            // The single-tool library copy goes through the user's CopyToolFromJob, with the
            // assembly id and library type passed unchanged.
            CopyToolToMyToolAction = CopyToolToMyLibrary;
        }

        protected ICollaborationServiceResult CopyToolToMyLibrary(long toolAssemblyId, ToolLibraryType toolLibraryTypeId)
        {
            return _context.GetUser().CopyToolFromJob(toolAssemblyId,toolLibraryTypeId);
        }

        protected override void AddToolToMyToolsLibrary(object obj)
        {
            // With nothing to copy, no modal state is entered.
            if (AssembliesToCopy == null) return;


            var dispatcher = _context.Get<IDispatcherContext>();

            _activity.ApplicationActions.StartModalMode(true, Resource.Copying);

            var user = _context.GetUser();

            _isError = false;
            this.ExecuteAsync(() =>
            {
                // The batch call receives the ids of all selected assemblies and the library
                // source held by the base class.
                return user.CopyToolsFromJob(AssembliesToCopy.Select(x => x.Info.Id).ToList(),_toolLibrarySource);
            }, HandleException)
            .ContinueWith(x =>
            {
                _activity.ApplicationActions.EndModalMode();

                var opResults = x.Result;
                // A null result ends the modal state without any report.
                if (opResults == null) return;


                    // If we have failures
                    if (opResults.Any(r => r.CollaborationOperationResult != CollaborationOperationResult.Success))
                    {
                        // Any single failure switches to a per-assembly result dialog instead of
                        // OnToolCopied. Assemblies with no matching result are listed as
                        // successful. For example, with three assemblies where only the second
                        // failed, the dialog shows success, an error with its message, then
                        // success.
                        dispatcher.Invoke(() =>
                        {
                            var message = new List<RequestResultMessageViewModel>();
                            foreach (var assembly in AssembliesToCopy)
                            {
                                var result = opResults.FirstOrDefault(r => r.ToolAssemblyId == assembly.Info.Id);
                                if (result != null && result.CollaborationOperationResult != CollaborationOperationResult.Success)
                                {
                                    var error = DataHelper.GetCollaborationErrorMessage(result);
                                    message.Add(new RequestResultMessageViewModel(RequestResultMessageType.Error, string.Format(Resource.AssemblyCopyFailed, assembly.Info.Title, error)));
                                }
                                else
                                {
                                    message.Add(new RequestResultMessageViewModel(RequestResultMessageType.Success, string.Format(Resource.AssemblyCopiedSuccessful, assembly.Info.Title)));
                                }
                            }

                            var messageDialog = new ResultDisplayViewModel(Resource.ResultDisplayDialogCaption, message);
                            _context.Get<IWindowPopupService>().ShowDialog(messageDialog);
                        });
                        return;
                    }

                            // Reached only when every result succeeded.
                            dispatcher.Invoke(() =>
                            {
                                OnToolCopied(GetSelectedTarget(), false);
                            });
            }, System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        protected override void AddToolToNewJob(object obj)
        {
            var dispatcher = _context.Get<IDispatcherContext>();

            _activity.ApplicationActions.StartModalMode(true, Resource.Copying);

            IJob job = null;

            var user = _context.GetUser();

            _isError = false;
            this.ExecuteAsync(() =>
            {
                // The job is created inside the background work, and a null job makes the task
                // return null, which the continuation treats as nothing to report. The captured
                // job variable is read in the continuation after the task has finished.
                job = user.AddJob(new JobInfo(), false);

                if (job == null) return null;

                return job.CopyToolAssemblies(AssembliesToCopy);

            }, HandleException)
                .ContinueWith(x =>
                {
                    _activity.ApplicationActions.EndModalMode();

                    var opResults = x.Result;

                    // Null or empty results end the modal state silently.
                    if (opResults == null || !opResults.Any()) return;

                    dispatcher.Invoke(() =>
                    {
                        OnToolCopied(SelectedTarget.NewJob, _isError, job);
                    });
                }, System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        protected override void AddToolToCurrentJob(object obj)
        {
            var dispatcher = _context.Get<IDispatcherContext>();

            _activity.ApplicationActions.StartModalMode(true, Resource.Copying);

            // The current job is read before the background work starts; the continuation fetches
            // the current job again to flag its assemblies for refresh.
            var job = _context.GetCurrentJob();

            _isError = false;
            this.ExecuteAsync(() =>
            {
                if (job == null) return null;

                return job.CopyToolAssemblies(AssembliesToCopy);
            }, HandleException)
                .ContinueWith(x =>
                {
                    _activity.ApplicationActions.EndModalMode();

                    var opResults = x.Result;

                    if (opResults == null || !opResults.Any()) return;

                    _context.GetCurrentJob().RequireAssembliesRefresh();
                    dispatcher.Invoke(() =>
                    {
                        // The first element of the results is passed along with the job.
                        OnToolCopied(SelectedTarget.CurrentJob, _isError, job, x.Result?.FirstOrDefault() ?? 0);
                    });

                }, System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        protected override void AddToolToOtherJobs(object obj)
        {
            _activity.ApplicationActions.StartModalMode(true, Resource.Copying);

            var dispatcher = _context.Get<IDispatcherContext>();

            _isError = false;
            this.ExecuteAsync(() =>
            {
                // The background work hands control straight back to the UI thread, where it
                // leaves the modal state and opens the job-selection dialog with
                // AddToolToJobAction; the task then returns true.
                dispatcher.Invoke(false, () =>
                {
                    _activity.ApplicationActions.EndModalMode();

                    var vm = new AddToolToViewModel(_context, _activity, true, AddToolToJobAction);
                    var wpfAs = _context.Get<IWindowPopupService>();
                    wpfAs?.ShowDialog(vm);
                });

                return true;
            }, HandleException)
                .ContinueWith(x =>
                {
                    // This continuation has no completion option. Only when _isError is set does
                    // it end the modal state again and report through OnToolCopied.
                    if (_isError)
                    {
                        _activity.ApplicationActions.EndModalMode();

                        dispatcher.Invoke(() =>
                        {
                            OnToolCopied(SelectedTarget.OtherJobs, _isError);
                        });
                    }
                });
        }
    }
}
