/*
 * Maps a task to the view model that displays it, using the task's exact runtime type. Because the
 * checks compare GetType() with typeof, a subclass of a listed task type does not match, and any
 * type that matches no case throws ArgumentOutOfRangeException. TaskDownloadFile and TaskSaveImage
 * both get TaskDownloadModelViewModel. ServerTask is the only case that also receives the
 * IContext. A null task throws NullReferenceException at the first GetType call.
 */
using System;
using MiviNor.Client.Services.Tasks;
using MiviNor.Common.Core;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Tasks
{
    public class TaskViewModelFactory
    {
        #region Static Methods
        public static TaskBaseViewModel GetTaskViewModel(TaskBase taskBase, IContext context)
        {            
            // Each as-cast below follows an exact type check, so it never yields null.
            if (taskBase.GetType() == typeof(TaskDownloadReport))
            {
                return new TaskDownloadReportViewModel(taskBase as TaskDownloadReport);
            }

            if (taskBase.GetType() == typeof(TaskDownloadFile))
            {
                return new TaskDownloadModelViewModel(taskBase as TaskDownloadFile);
            }

            if (taskBase.GetType() == typeof(TaskSaveImage))
            {
                // Passed as TaskBase because TaskDownloadModelViewModel accepts any TaskBase.
                return new TaskDownloadModelViewModel(taskBase);
            }            

            if (taskBase.GetType() == typeof(TaskExportToolAssembly))
            {
                return new TaskExportAssemblyViewModel(taskBase as TaskExportToolAssembly);
            }

            if (taskBase.GetType() == typeof(TaskExportJob))
            {
                return new TaskExportJobViewModel(taskBase as TaskExportJob);
            }

            if (taskBase.GetType() == typeof(TaskExportOrder))
            {
                return new TaskExportOrderViewModel(taskBase as TaskExportOrder);
            }

            if (taskBase.GetType() == typeof(TaskDownloadTemplate))
            {
                return new TaskDownloadTemplateViewModel(taskBase);
            }

            if (taskBase.GetType() == typeof(ServerTask))
            {
                // The only view model here that is built with the context as well as the task.
                return new ServerTaskViewModel(context, taskBase);
            }                                    
                    
            // Reached for any task type not matched above.
            throw new ArgumentOutOfRangeException();
        }
        #endregion Static Methods
    }
}
