/*
 * Builds the tool assembly tile and a popup whose entries depend on the current assembly and job
 * in the application context. The tile starts hidden. Show and Hide change it only after
 * GetMenuBarTile has created it, and GetPopupItems hides it when there is no current assembly.
 * With a MyToolJob the popup offers a return to the matching library. With another job it offers
 * add and cancel when the job reports the assembly as purged, and a return to the job otherwise.
 */
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.ImageResources;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Data;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Controllers.TaskMenuBarControllers
{
	public class ToolAssemblyMenuController : IMenuBarItems
	{
		#region Fields

		private MenuBarItemViewModel _menuBarItemViewModel;
		private MenuItemViewModel _addAssemblyToCurrentJobMenuItemViewModel;
		private MenuItemViewModel _cancelCurrentAssemblyMenuItemViewModel;
		private MenuItemViewModel _returnToJobMenuItemViewModel;
		private MenuItemViewModel _returnToLibraryMenuItemViewModel;

		private readonly IActivity _activity;
		private IApplicationContext _context;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// The activity is fetched once here. Job, assembly and user are read again from the
		/// context on every call.
		/// </summary>
		public ToolAssemblyMenuController(IApplicationContext context)
		{
			_context = context;
			_activity = context.GetControllerActivity();
		}

		#endregion Constructors

		#region Methods

		public MenuBarItemViewModel GetMenuBarTile()
		{
			// Created on the first call only and hidden at first; Show later makes it visible.
			return _menuBarItemViewModel = _menuBarItemViewModel ?? new MenuBarItemViewModel(this)
			{
				UniqueId = "TaskMenuBarToolAssemblyButton",
				Name = Resource.ToolAssembly,
				Visible = false,
				Image = StaticImageResource.TaskMenuBarAssembly
			};
		}

		public System.Collections.Generic.IEnumerable<MenuItemViewModel> GetPopupItems()
		{
			System.Collections.Generic.List<MenuItemViewModel> items = new System.Collections.Generic.List<MenuItemViewModel>();

			// When there is no current assembly, the method returns an empty list and hides the
			// tile.
			if (_context.GetCurrentAssembly() != null)
			{
				if (_context.GetCurrentJob() is MyToolJob)
				{
					// Only MyTool and MyWorkholding build a new return item. For any other target
					// library type, the field keeps the item from an earlier call, or null if none
					// was built, and that value is still added.
					switch (_context.GetCurrentAssembly().Info.TargetLibraryType)
					{
						case ToolLibraryType.MyTool:
							_returnToLibraryMenuItemViewModel = (new MenuItemViewModel()
							{
								UniqueId = "ReturnToMyToolsButton",
								Name = Resource.ReturnToMyTools,
								Image = StaticImageResource.TaskMenuBarReturnToMyTools,
								IsEnabled = true,
								Visible = true,
								SelectedCommand = new SimpleCommand(ReturnToLibrary)
							});
							break;
						case ToolLibraryType.MyWorkholding:
							_returnToLibraryMenuItemViewModel = (new MenuItemViewModel()
							{
								UniqueId = "ReturnToMyWorkholdingsButton",
								Name = Resource.ReturnToMyWorkholdings,
								Image = StaticImageResource.TaskMenuBarReturnToMyWorkholdings,
								IsEnabled = true,
								Visible = true,
								SelectedCommand = new SimpleCommand(ReturnToLibrary)
							});
							break;
					}
					items.Add(_returnToLibraryMenuItemViewModel);
				}
				else
				{
					// When the job reports the assembly as purged, the add entry comes first and
					// the cancel entry second; otherwise there is a single return-to-job entry.
					if (_context.GetCurrentJob().IsToolAssemblyPurged(_context.GetCurrentAssembly()))
					{
						_addAssemblyToCurrentJobMenuItemViewModel = new MenuItemViewModel()
						{
							UniqueId = "AddAssemblyToCurrentJobButton",
							Name = Resource.AddAssemblyToCurrentJob,
							Image = StaticImageResource.TaskMenuBarAddToJobAssembly,
							IsEnabled = true,
							Visible = true,
							SelectedCommand = new SimpleCommand(AddToolAssemblyToCurrentJob)
						};
						items.Add(_addAssemblyToCurrentJobMenuItemViewModel);

						_cancelCurrentAssemblyMenuItemViewModel = new MenuItemViewModel()
						{
							UniqueId = "CancelCurrentAssemblyButton",
							Name = Resource.CancelCurrentAssembly,
							Image = StaticImageResource.TaskMenuBarCancelAssembly,
							IsEnabled = true,
							Visible = true,
							SelectedCommand = new SimpleCommand(CancelCurrentAssembly)
						};
						items.Add(_cancelCurrentAssemblyMenuItemViewModel);
					}
					else
					{
						// This entry is always visible but enabled only when the current user has
						// access to jobs.
						_returnToJobMenuItemViewModel = new MenuItemViewModel()
						{
							UniqueId = "ReturnToJobButton",
							Name = Resource.ReturnToJob,
							Image = StaticImageResource.TaskMenuBarReturnToJob,
							IsEnabled = _context.GetUser().HasAccessToJobs,
							Visible = true,
							SelectedCommand = new SimpleCommand(ReturnToJob)
						};
						items.Add(_returnToJobMenuItemViewModel);
					}
				}
			}
			else
			{
				Hide();
			}

			return items;
		}

		private void ReturnToLibrary(object obj)
		{
			// The assembly is captured before the user's current job is cleared and its
			// CurrentToolAssembly set to null. Its Id and library type then choose the
			// destination.
			Interface.IToolAssembly currentToolAssembly = _context.GetCurrentAssembly();

			_context.GetUser().MakeCurrentJobNull();
			// The null check covers a context that has no current job after MakeCurrentJobNull.
			Interface.IJob currentJob = _context.GetCurrentJob();
			if (currentJob != null)
			{
				currentJob.CurrentToolAssembly = null;
			}

			// Other library types end here without navigating. For MyTool, true is passed as the
			// second argument to StartMyTools.
			switch (currentToolAssembly.Info.TargetLibraryType)
			{
				case ToolLibraryType.MyTool:
					_activity.MyShopActions.StartMyTools(currentToolAssembly.Info.Id, true);
					break;
				case ToolLibraryType.MyWorkholding:
					_activity.MyShopActions.StartMyWorkholdings(currentToolAssembly.Info.Id);
					break;
			}
		}

		public void AddToolAssemblyToCurrentJob(object notUsed)
		{
			_activity.AssemblyActions.StoreCurrentAssemblyAndRedirect();
		}

		/// <summary>
		/// Cancels the edit of the current assembly and start a search on the task menu bar
		/// </summary>
		public void CancelCurrentAssembly(object notUsed)
		{
			// If the task menu bar refuses navigation, nothing changes, and the pending-to-add
			// flag stays as it was.
			if (!_activity.TaskMenuBar.CanNavigate())
				return;

			_activity.AssemblyActions.IsAssemblyPendingToAddToJob = false;
			_activity.SearchActions.Start();
		}

		public void ReturnToJob(object notUsed)
		{
			var job = _context.GetCurrentJob();

			// With no current job, this returns without changing anything.
			if (job == null)
				return;

			// The job's current assembly is cleared first, and then editing is restarted on the
			// job and its assemblies.
			job.CurrentToolAssembly = null;
			job.StartEditing();

			job.StartEditingAssemblies(0);
		}

		public void Show()
		{
			if (_menuBarItemViewModel != null)
				_menuBarItemViewModel.Visible = true;
		}

		public void Hide()
		{
			if (_menuBarItemViewModel != null)
				_menuBarItemViewModel.Visible = false;
		}

		#endregion Methods
	}
}
