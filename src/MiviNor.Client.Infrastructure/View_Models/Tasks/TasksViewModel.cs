/*
 * Delegates for cancelling a task and for removing a task view model.
 */
using MiviNor.Client.Services.Tasks;

namespace MiviNor.Client.Infrastructure.View_Models.Tasks
{
    public delegate void OnCancelDelegate(TaskBase taskToBeCancelled);
    public delegate void OnRemoveDelegate(TaskBaseViewModel taskToBeRemoved);
}
