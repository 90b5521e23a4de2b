/*
 * Builds the Job tile of the task menu bar and the popup entries for opening job management,
 * returning to the current job and closing it. The tile view model is created on the first
 * GetMenuBarTile call and reused after that. GetPopupItems rebuilds its entries on every call and
 * reads the session to decide whether the return and close entries show the job title, become
 * visible and are enabled. Each command first asks the task menu bar's CanNavigate and stops if it
 * returns false.
 */
#region

using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Material;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor.Client.ImageResources;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

#endregion

namespace MiviNor.Client.Infrastructure.Controllers.TaskMenuBarControllers
{
    public class JobMenuBarController : IMenuBarItems
    {
        /// <summary>
        /// Null until the first GetMenuBarTile call. Enable dereferences it, so the tile has to be
        /// built before Enable is called.
        /// </summary>
        MenuBarItemViewModel _menuBarItemViewModel;
        readonly IActivity _activity;
        readonly IApplicationContext _context;

        public JobMenuBarController(IApplicationContext context)
        {
            _context = context;
            // The activity is read once at construction and kept; every command handler routes
            // navigation through it.
            _activity = _context.GetControllerActivity();
        }

        public MenuBarItemViewModel GetMenuBarTile()
        {
            // The ?? with an assignment caches the tile. The first call builds it, and later calls
            // return the same object, so the menu bar and this controller share one view model.
            return _menuBarItemViewModel ?? (_menuBarItemViewModel = new MenuBarItemViewModel(this)
            {
                UniqueId = "TaskMenuBarJobButton",
                Name = Resource.Job,
                Visible = true,
                Image = StaticImageResource.TaskMenuBarJob
            });
        }

        public IEnumerable<MenuItemViewModel> GetPopupItems()
        {
            // New items are built on every call, so their enabled state and details reflect the
            // session at the moment the popup opens.
            var itemList = new List<MenuItemViewModel>();
            ISession session = _context.GetSession();

            itemList.Add(new MenuItemViewModel
            {
                UniqueId = "JobManagementButton",
                Name = Resource.JobWelcomePageTitle,
                Image = StaticImageResource.TaskMenuBarJob,
                IsEnabled = true,
                Visible = true,
                SelectedCommand = new SimpleCommand(GoToJobMgmt)
            });

            // IsEnabled is not set here. Only the saved-job branch below assigns it.
            var returnToJob = new MenuItemViewModel
            {
                UniqueId = "GoToCurrentJobButton",
                Name = Resource.GoToCurrentJob,
                Image = StaticImageResource.TaskMenuBarJobReturn,
                Visible = true,
                SelectedCommand = new SimpleCommand(GoToCurrentJob)
            };

            itemList.Add(returnToJob);

            // Visible is not set here. Only the saved-job, non-guest branch below makes this entry
            // visible.
            var closeCurrentJobItem = new MenuItemViewModel
            {
                UniqueId = "CloseCurrentJobButton",
                Name = Resource.CloseCurrentJob,
                Image = StaticImageResource.TaskMenuBarJobExit,
                IsEnabled = true,
                SelectedCommand = new SimpleCommand(CloseCurrentJob)
            };

            itemList.Add(closeCurrentJobItem);

            // Guests, and sessions whose current job is not saved, skip this block. The return and
            // close entries then keep no details.
            if (JobHelper.IsCurrentJobSaved(session) && !session.Info.User.IsGuest)
            {
                returnToJob.AdditionalDetails = session.Info.User.CurrentJob.Info.Title;
                closeCurrentJobItem.AdditionalDetails = session.Info.User.CurrentJob.Info.Title;
                closeCurrentJobItem.Visible = true;
                var jobDetailsViewModel = PresentationController.ActiveViewModel as JobDetailsViewModel;
                var jobController = _activity.JobActions as JobController;

                // Return stays enabled when the active view is not a job details view, when the
                // job actions are not a JobController, or when that controller allows returning.
                // Only a job details view whose controller refuses disables it.
                if (jobDetailsViewModel == null || jobController == null || jobController.CanReturnToJob)
                {
                    IJob currentJob = _context.GetCurrentJob();
                    if (currentJob != null)
                    {
                        // The flag is set as soon as the entry is enabled, before the user picks
                        // it.
                        currentJob.UpdateHistoryNavigation = true;
                    }
                    returnToJob.IsEnabled = true;
                }
                else
                {
                    returnToJob.IsEnabled = false;
                }
            }
            return itemList;
        }

        public void Enable(bool isEnabled)
        {
            _menuBarItemViewModel.IsEnabled = isEnabled;
        }

        void GoToCurrentJob(object obj)
        {
            if (!_activity.TaskMenuBar.CanNavigate())
            {
                return;
            }
            ReturnToJob();
        }

        /// <summary>
        /// The target library type is taken from the current assembly before the assembly is
        /// cleared.
        /// </summary>
        void ReturnToJob()
        {
            IJob job = _context.GetCurrentJob();
            if (job == null)
            {
                return;
            }

            // This must run before the next line clears CurrentToolAssembly, because the library
            // type is read from that assembly.
            ToolLibraryType targetLibraryType = GoToAssemblyList(job.CurrentToolAssembly);
            job.CurrentToolAssembly = null; // Avoid to re-edit tool assembly
            job.StartEditing();
            job.StartEditingAssemblies(targetLibraryType, 0);
        }

        void CloseCurrentJob(object obj)
        {
            // The close event is tracked before the navigation check, so it is recorded even when
            // CanNavigate refuses and nothing closes.
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.CloseJob,
                AnalyticsActivityName.TaskMenuBar);

            if (!_activity.TaskMenuBar.CanNavigate())
            {
                return;
            }

            _activity.JobActions.CloseCurrentJob();
        }

        void GoToJobMgmt(object param)
        {
            if (!_activity.TaskMenuBar.CanNavigate())
            {
                return;
            }

            _activity.JobActions.ShowJobManagement();
            // The Job tile is marked active only after the job management page has been shown.
            _activity.TaskMenuBar.SetActiveJobMenu();
        }

        /// <summary>
        /// Falls back to CombinationTools when there is no assembly or its type is Unknown. For
        /// example, an Unknown assembly yields CombinationTools, while any other type is returned
        /// unchanged.
        /// </summary>
        ToolLibraryType GoToAssemblyList(IToolAssembly assembly)

        {
            var targetLibraryType = ToolLibraryType.CombinationTools;

            if (assembly != null && assembly.Info.TargetLibraryType != ToolLibraryType.Unknown)
            {
                targetLibraryType = assembly.Info.TargetLibraryType;
            }
            return targetLibraryType;
        }
    }
}
