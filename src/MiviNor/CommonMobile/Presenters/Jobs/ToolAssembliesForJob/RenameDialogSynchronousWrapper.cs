/*
 * Lets a non-UI thread ask the user for a new name and block until the answer arrives. It rejects
 * callers already on the dispatcher thread, runs the dialog request on that thread through
 * IDispatcherContext.Invoke, and then waits for the task that the dialog returned.
 */
using System;
using MiviNor.Client.Infrastructure.Controllers;

namespace MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob
{
    public class RenameDialogSynchronousWrapper
    {
        private readonly IRenameDialog _renameDialog;
        private readonly IDispatcherContext _dispatcherContext;
        public RenameDialogSynchronousWrapper(IRenameDialog renameDialog, IDispatcherContext dispatcherContext)
        {
            _dispatcherContext = dispatcherContext;
            _renameDialog = renameDialog;
        }

        public string RequestNewNameFromTheUserSync(string caption, string messageBoxText, string currentToolAssemblyName)
        {
            if (_dispatcherContext.CheckAccess())
            {
                throw new InvalidOperationException("RequestNewNameFromTheUserSync must be invoked from non UI thread");
            }

            System.Threading.Tasks.Task<string> completionTask = null;
            _dispatcherContext.Invoke(new Action(() => completionTask = _renameDialog.RequestNewNameFromTheUser(caption, messageBoxText, currentToolAssemblyName)));

            // Stays null if the lambda did not run or if the dialog returned no task.
            if (completionTask == null)
            {
                throw new InvalidOperationException("Something wrong happened while invoking _renameDialog.RequestNewNameFromTheUser on the main thread");
            }

            // Result blocks this thread until the dialog's task completes, and a failure surfaces
            // as an AggregateException.
            return completionTask.Result;
        }
    }
}
