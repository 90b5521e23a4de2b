using MiviNor.Client.Infrastructure.View_Models.Tasks;
using MiviNor.Client.Services.Tasks;
using MiviNor.Common.Core.ThreadSafeCollections;
using System.Collections.Generic;

namespace MiviNor.Client.Infrastructure.Activities
{
    /// <summary>
    /// Holds the client's background tasks in a thread-safe list, because tasks are added and
    /// removed from more than one thread.
    /// </summary>
    public interface ITaskManagerActions
    {
        int GetTasksCount();

        ListThreadSafe<TaskBase> GetTasksList();

        /// <summary>
        /// When showDownloadInfo is true, download information is shown for the added task.
        /// </summary>
        void AddTask(TaskBase taskToBeAdded, bool showDownloadInfo = true);

        //True if removed otherwise false
        bool RemoveTask(TaskBase taskToBeRemoved, bool updateTaskOnServer = true);

        /// <summary>
        /// Cancelling a task is a separate call from removing it; RemoveTask reports whether the
        /// task was in the list.
        /// </summary>
        void CancelTask(TaskBase taskToBeCancelled);

        TaskManagerViewModel GetTaskManagerViewModel();

        /// <summary>
        /// Unlike RemoveTask, the default here leaves the server untouched.
        /// </summary>
        void RemoveAllTasks(bool updateTaskOnServer = false);

        /// <summary>
        /// Lists in-progress task paths that match the given directory, file name and any of the
        /// given extensions.
        /// </summary>
        List<string> GetMatchedInProgressTaskPath(string directory, string fileName, List<string> extensions);

        /// <summary>
        /// Start the timer to check for tasks on the server.
        /// </summary>
        void StartServerTasksTimer();

        /// <summary>
        /// Stop the timer to check for tasks on the server.
        /// </summary>
        void StopServerTasksTimer();
    }
}
