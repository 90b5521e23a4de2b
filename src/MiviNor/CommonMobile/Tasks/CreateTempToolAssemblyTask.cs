/*
 * Makes sure a user has a current job and a current tool assembly, creating temporary ones through
 * the user and the job when either is missing, and can reset the current assembly's navigation to
 * an empty start. CheckAndCreateTempJobAndToolAssemblyIfNeeded runs CheckAndCreateTempJobIfNeeded
 * first, so user.CurrentJob is set before its assembly is read, and ResetNavigation calls it first
 * so the history it clears exists.
 */
using MiviNor.Data;
using MiviNor.Interface;
using System.Collections.Generic;
using TinyIoC;

namespace MiviNor.CommonMobile.Tasks
{
    public class CreateTempToolAssemblyTask
    {
        #region Constructors

        public CreateTempToolAssemblyTask(IIocContainer container)
        {
        }

        #endregion

        #region Public Methods

        public IToolAssembly CheckAndCreateTempJobAndToolAssemblyIfNeeded(IUser user)
        {
            this.CheckAndCreateTempJobIfNeeded(user);
            if (user.CurrentJob.CurrentToolAssembly == null)
            {
                return this.CreateTempToolAssembly(user);
            }
            else
            {
                return user.CurrentJob.CurrentToolAssembly;
            }
        }

        public IToolAssembly CreateTempToolAssembly(IUser user)
        {
            // The new temporary assembly also becomes the job's current one, replacing any
            // assembly that was current.
            var currentToolAssembly = user.CurrentJob.AddTempToolAssembly();
            user.CurrentJob.CurrentToolAssembly = currentToolAssembly;

            return currentToolAssembly;
        }

        public IJob CheckAndCreateTempJobIfNeeded(IUser user)
        {
            if (user.CurrentJob == null)
            {
                user.CurrentJob = user.AddTempJob();
            }

            return user.CurrentJob;
        }

        public void ResetNavigation(IUser user)
        {
            CheckAndCreateTempJobAndToolAssemblyIfNeeded(user);

            // An empty list leaves no current pages; the cast below needs the history to be a
            // NavigationHistory, otherwise an InvalidCastException is thrown.
            user.CurrentJob.CurrentToolAssembly.CurrentNavigationHistory.ReplaceCurrentPages(new List<IHistoryPage>());

            //Reset the cursor to start position. Otherwise when next time we go to the customer, there won't be a back stack.
            ((NavigationHistory)user.CurrentJob.CurrentToolAssembly.CurrentNavigationHistory).UpdateCursor(null, false);

            Models.NavigationBarModel.ClearForwardActions();
        }

        #endregion
    }
}
