/*
 * Holds the task view models shown in the task list. Initialize rebuilds the list from
 * TaskManagerActions. It detaches the handlers of the previous items, clears the list, orders the
 * tasks newest first, wraps each one through TaskViewModelFactory and subscribes to its cancel and
 * remove events. Those events are the only path from a task item back to the task manager.
 * Cancelling forwards the task to CancelTask, and removing drops the item from the list only when
 * RemoveTask reports success.
 */
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Services.Tasks;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.Interface;
using System.Linq;
using Microsoft.Practices.ObjectBuilder2;

namespace MiviNor.Client.Infrastructure.View_Models.Tasks
{
    public class TaskManagerViewModel : NotifyObject
    {
        #region Properties
        /// <summary>
        /// Starts empty and is refilled each time Initialize runs.
        /// </summary>
        public ObservableCollectionThreadSafe<TaskBaseViewModel> TasksCollection { get; }
        #endregion Properties

        #region Fields
        private readonly IActivity _activity;
        private readonly IContext _context;
        #endregion Fields

        #region Constructors
        public TaskManagerViewModel(IContext context)
        {           
            _activity = context.Get<IActivity>();
            _context = context;
            TasksCollection = new ObservableCollectionThreadSafe<TaskBaseViewModel>();
        }
        #endregion Constructors

        #region Public Methods
       
        /// <summary>
        /// Safe to call again. Unsubscribing first means that items from earlier calls can no
        /// longer trigger cancel or remove on this view model.
        /// </summary>
        public void Initialize()
        {
            TasksCollection.ForEach(t =>
            {
                t.OnCancelEvent -= TaskCancelHandler;
                t.OnRemoveEvent -= TaskRemoveHandler;
            });
            TasksCollection.Clear();


            // Newest first, so a task created at 10:00 is listed above one created at 09:00.
            var orderedTasks = _activity.TaskManagerActions.GetTasksList().OrderByDescending(t => t.CreatedDateTime);
            foreach (TaskBase task in orderedTasks)
            {
                // The factory throws ArgumentOutOfRangeException for an unmapped task type, which
                // ends Initialize with only the earlier tasks listed.
                TaskBaseViewModel taskViewModel = TaskViewModelFactory.GetTaskViewModel(task, _context);
                taskViewModel.OnCancelEvent += TaskCancelHandler;
                taskViewModel.OnRemoveEvent += TaskRemoveHandler;
                TasksCollection.Add(taskViewModel);
            }
        }
        #endregion Public Methods

        #region Private Methods

        private void TaskRemoveHandler(TaskBaseViewModel taskToBeRemoved)
        {
            // If RemoveTask returns false, the item stays in the list.
            if (_activity.TaskManagerActions.RemoveTask(taskToBeRemoved.BackgroundTask, true))
            {
                TasksCollection.Remove(taskToBeRemoved);
            }
        }

        /// <summary>
        /// Only the task is forwarded. The item's state changes later through the mirrored task
        /// flags.
        /// </summary>
        private void TaskCancelHandler(TaskBase taskToBeCancelled)
        {
            _activity.TaskManagerActions.CancelTask(taskToBeCancelled);
        }

        #endregion Private Methods
    }
}
