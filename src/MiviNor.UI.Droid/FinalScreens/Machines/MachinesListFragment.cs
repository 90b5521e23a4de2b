/*
 * Shows machines in a single-choice grid, with a table of general information for the selected
 * machine. A spinner shows until the model task completes. If the model asks for a login, only a
 * login prompt is shown and nothing is bound. Otherwise the menu and bindings are set up, and the
 * loading-task setter attaches a continuation that waits for whichever loading task is current,
 * then posts an item refresh to the UI thread. Clicking a grid item sets the model's
 * `SelectedMachine` from `Machines` by position, and rebuilding the items checks that machine
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Presenters.Machines;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.MobilePresenters.Presenters.Jobs;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.FinalScreens.TreeView;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.UI.Droid.Infrastructure.Bindings.Converters;
using MvvmCross.Binding.BindingContext;
using ICollection = System.Collections.ICollection;

namespace MiviNor.UI.Droid.FinalScreens.Machines
{
	/// <summary>
	/// The fragment is its own grid click listener, set in `OnInitialViewSetup`.
	/// </summary>
	internal class MachinesListFragment : FragmentModelBase<MachinesListPresenter.Model>, AdapterView.IOnItemClickListener
	{
		#region VA

		/// <summary>
		/// Menu handle created once the model is loaded and disposed in `OnDestroyViewSpecific`.
		/// </summary>
		private IDisposable _menuHelper;

		#endregion

		private LinearLayout _menuLayoutTop;
		private GridView _gridView;
		private LinearLayout _detailsLayout;
		private TextView _detailsTitle;
		private FrameLayout _scrollView1;
		private TableLayout _detailsTable;
		private FrameLayout _loginPrompt;
		private Button _loginPromptText;
		private FrameLayout _progressBar;
		private TextView _loadingMessage;

		/// <summary>
		/// New constructor needed for fragment reconstruction
		/// </summary>
		public MachinesListFragment(Task<MachinesListPresenter.Model> model, ModelBase parentModel = null) : base(model, parentModel)
		{
		}

		/// <summary>
		/// Occurs when view is inflated.
		/// </summary>
		/// <param name="inflater">Inflater.</param>
		/// <param name="container">Container.</param>
		/// <param name="savedInstanceState">Saved state.</param>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			InitBindingContext(inflater);

			// Inflated through the MvvmCross binding context so binding attributes in the layout
			// are processed.
			var view = AndroidBindingContext.BindingInflate(Resource.Layout.machines_list, container, false);

			return view;
		}

		/// <summary>
		/// Runs the view specific initialization that does not require bindings or view model
		/// </summary>
		public override void OnInitialViewSetup()
		{
			GridView.OnItemClickListener = this;

			// Single choice lets `SetItemChecked` highlight exactly one machine.
			GridView.ChoiceMode = ChoiceMode.Single;

			LoadingMessage.Text = Resource.LoadingMachines;
			ProgressBar.Visibility = ViewStates.Visible;

			// `Invisible` keeps the details area's layout space while it is hidden.
			DetailsLayout.Visibility = ViewStates.Invisible;

			DetailsTitle.Text = Resource.GeneralMachineInformation;
		}

		protected override void OnModelLoadedOnUiThread(MachinesListPresenter.Model model)
		{
			// In the login case the method returns before `DataContext`, the menu or any binding
			// is set, so the rest of the screen stays unbound.
			if (model.PromptUserToLogIn)
			{
				LoginPrompt.Visibility = ViewStates.Visible;
				LoginPromptText.Text = Resource.MachinesLoginPrompt;
				ProgressBar.Visibility = ViewStates.Gone;

				LoginPromptText.Click += (s, e) => { model.ShowPromptUserToLogIn(); };

				return;
			}

			// Created before `DataContext` is set; the binding set below reads from the model
			// assigned next.
			_menuHelper = MenuHelper.CreateMenu(MenuLayoutTop, model.Menu, false);

			DataContext = model;

			// All general stuff is binded here. For specific, there are expilcit methods.
			var bindingSet = this.CreateBindingSet<MachinesListFragment, MachinesListPresenter.Model>();

			bindingSet.Bind().For(v => v.BindingLoadingTask).To(m => m.LoadingTask);
			bindingSet.Bind().For(v => v.BindingItems).To(m => m.Items);
			bindingSet.Bind().For(v => v.BindingMachineInfo).To(m => m.GeneralMachineInformationProperties);

			// The inverted converter shows the details only when `HasNoMachines` is false.
			bindingSet.Bind(DetailsLayout).For(v => v.Visibility).To(m => m.ViewModel.HasNoMachines)
				.WithConversion(new MvxBoolToVisibilityInverter());

			// No `For` is given, so the `TextView`'s default binding target receives the message.
			bindingSet.Bind(LoadingMessage).To(m => m.LoadingMessage);

			bindingSet.Apply();
		}

		/// <summary>
		/// A null or completed task hides the spinner. A running task shows it and attaches
		/// `ContinueOnLoadingTask`, which refreshes the items when loading ends.
		/// </summary>
		public override Task BindingLoadingTask
		{
			get { return DataContext.LoadingTask; }
			set 
			{
				if (value == null || value.IsCompleted)
				{
					ProgressBar.Visibility = ViewStates.Gone;
			}
			else
			{
					ProgressBar.Visibility = ViewStates.Visible;
				// The continuation may run off the UI thread, which is why `UpdateItems` posts its
				// work to the view.
				value.ContinueWith(ContinueOnLoadingTask);	
			}
		}
	}

		/// <summary>
		/// Runs when a loading task ends and does nothing once the fragment is gone. Items are
		/// refreshed only if the finished task is still the model's current `LoadingTask`. Example:
		/// task A is replaced by B; A finishes, A is not B, so the method chains onto B and
		/// refreshes only after B ends.
		/// </summary>
		private void ContinueOnLoadingTask(Task t)
		{
			if (!IsAlive())
			{
				return;
			}

			if (t == BindingLoadingTask)
			{
				UpdateItems();
				return;
			}

			BindingLoadingTask.ContinueWith(ContinueOnLoadingTask);
		}

		private void UpdateItems()
		{
			// Posted to the fragment view so the UI work runs on the UI thread, and it is
			// re-checked for being alive when it executes.
			FragmentView.Post(() =>
			{
				if (IsAlive())
				{
					// On an error message the spinner is left as is and the items are not
					// replaced.
					if (ModelTask.Result.ExceptionMessage != null)
					{
						bool cancel;
						OnExceptionMessage(ModelTask.Result.ExceptionMessage, out cancel);
						return;
					}
					ProgressBar.Visibility = ViewStates.Gone;

					BindingItems = ModelTask.Result.Items;	
				}
			});
		}

		/// <summary>
		/// The setter rebuilds the grid adapter for a non-empty list and hides the grid for a null
		/// or empty list.
		/// </summary>
		public IList<ISingleTreeItemModel> BindingItems
		{
			get { return ModelTask.Result.Items; }
			set
			{
				if (value != null && value.Count > 0)
				{
					GridView.Adapter = new TreeViewAdapter(value);
					GridView.Visibility = ViewStates.Visible;

					var machine = ModelTask.Result.SelectedMachine;
					var machines = ModelTask.Result.ViewModel.Machines;

					if (machine != null && machines.Contains(machine))
					{
						// `Items` and `Machines` are treated as aligned by index, so the machine's
						// index in `Machines` is used as the grid position.
						GridView.SetItemChecked(machines.IndexOf(machine), true);
					}
				}
				else
				{
					GridView.Visibility = ViewStates.Gone;
				}
			}
		}

		/// <summary>
		/// The setter always clears the table, then adds the views that `MachineInfoHelper` builds;
		/// a null list leaves the table empty.
		/// </summary>
		public IList<MachineInfoItem> BindingMachineInfo
		{
			get { return ModelTask.Result.GeneralMachineInformationProperties; }
			set
			{
				DetailsTable.RemoveAllViews();

				if (value != null)
			{
					var views = MachineInfoHelper.GetInfoViews(value, Activity);

					foreach (var view in views)
					{
						DetailsTable.AddView(view);
					}
				}
			}
		}

		private void OnDestroyViewSpecific()
		{
			_menuHelper?.Dispose();
		}

		/// <summary>
		/// Callback method to be invoked when an item in this AdapterView has been clicked.
		/// Selects the machine at the clicked position.
		/// </summary>
		public void OnItemClick(AdapterView parent, View view, int position, long id)
		{
			var model = ModelTask.Result;

			// The position is checked against `Items.Count` but used to index `Machines`, relying
			// on the same index alignment as `BindingItems`.
			if (position < model.Items.Count)
			{
				model.SelectedMachine = model.ViewModel.Machines[position];
			}
		}

		/// <summary>
		/// Each view lookup is cached in its field on first access and cleared in `OnDestroyView`.
		/// </summary>
		public LinearLayout MenuLayoutTop
		{
			get { return _menuLayoutTop ?? (_menuLayoutTop = AndroidDesignerExtensions.FindViewById<LinearLayout>(this, Resource.Id.MenuLayoutTop)); }
		}

		public GridView GridView
		{
			get { return _gridView ?? (_gridView = AndroidDesignerExtensions.FindViewById<GridView>(this, Resource.Id.GridView)); }
		}

		public LinearLayout DetailsLayout
		{
			get { return _detailsLayout ?? (_detailsLayout = AndroidDesignerExtensions.FindViewById<LinearLayout>(this, Resource.Id.DetailsLayout)); }
		}

		public TextView DetailsTitle
		{
			get { return _detailsTitle ?? (_detailsTitle = AndroidDesignerExtensions.FindViewById<TextView>(this, Resource.Id.DetailsTitle)); }
		}

		public FrameLayout scrollView1
		{
			get { return _scrollView1 ?? (_scrollView1 = AndroidDesignerExtensions.FindViewById<FrameLayout>(this, Resource.Id.scrollView1)); }
		}

		public TableLayout DetailsTable
		{
			get { return _detailsTable ?? (_detailsTable = AndroidDesignerExtensions.FindViewById<TableLayout>(this, Resource.Id.DetailsTable)); }
		}

		public FrameLayout LoginPrompt
		{
			get { return _loginPrompt ?? (_loginPrompt = AndroidDesignerExtensions.FindViewById<FrameLayout>(this, Resource.Id.LoginPrompt)); }
		}

		public Button LoginPromptText
		{
			get { return _loginPromptText ?? (_loginPromptText = AndroidDesignerExtensions.FindViewById<Button>(this, Resource.Id.LoginPromptText)); }
		}

		public FrameLayout ProgressBar
		{
			get { return _progressBar ?? (_progressBar = AndroidDesignerExtensions.FindViewById<FrameLayout>(this, Resource.Id.ProgressBar)); }
		}

		public TextView LoadingMessage
		{
			get { return _loadingMessage ?? (_loadingMessage = AndroidDesignerExtensions.FindViewById<TextView>(this, Resource.Id.LoadingMessage)); }
		}

		public override void OnDestroyView()
		{
			// Disposes the menu first, then drops the cached views so a recreated view is looked
			// up fresh.
			OnDestroyViewSpecific();

			_menuLayoutTop = null;
			_gridView = null;
			_detailsLayout = null;
			_detailsTitle = null;
			_scrollView1 = null;
			_detailsTable = null;
			_loginPrompt = null;
			_loginPromptText = null;
			_progressBar = null;
			_loadingMessage = null;

			base.OnDestroyView();
		}
	}
}
