/*
 * Shows a job list in a spreadsheet view, with a progress pane, an optional prompt line, an
 * optional guest login prompt and a top menu. OnInitialViewSetup shows the progress pane and hides
 * the spreadsheet. Once the model task finishes, OnModelLoadedOnUiThread fills the views, applies
 * the MvvmCross bindings and registers the fragment as the spreadsheet's drag callback. Row
 * dragging goes through a shared folder drag-drop helper and is allowed only when the model's data
 * view model supports drag-drop. View lookups are cached lazily and cleared in OnDestroyView,
 * which also disposes the menu created on load.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Converters;
using MiviNor.Client.Infrastructure.View_Interfaces;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.MobilePresenters;
using MiviNor.MobilePresenters.Presenters;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.UI.Droid.Infrastructure.SpreadSheet;
using static MiviNor.UI.Droid.Infrastructure.ViewHelper;
using Android.Views.InputMethods;
using Android.Content;

namespace MiviNor.UI.Droid.FinalScreens.Jobs
{
	public class JobListViewFragment : FragmentModelBaseTaskbar<IListJobsModelBase>, SpreadSheetView.IDragCallback
	{

		private readonly string _loadingString;
		private IDisposable _menuHelper;
		/// <summary>
		/// Pixel indent added to every left offset that CanDropTo reports. OnInitialViewSetup
		/// computes it as DpToPx(72) plus the theme's drawer arrow line thickness, so if DpToPx(72)
		/// gives 144 and the thickness is 4 px, the indent is 148.
		/// </summary>
		private int _leftOffsetBase;
		private TextView _promptText;
		private FlowLayout _menuLayoutTop;
		private TextView _lastRefreshNew;
		private FrameLayout _progressBarPane;
		private SpreadSheetView _spreadSheetLayout;
		private FrameLayout _loginPrompt;
		private Button _loginPromptText;
		private LinearLayout _progressBar;
		private TextView _loadingMessage;
		/// <summary>
		/// Shared by CanDropTo and Drop, so the drag state the helper keeps spans one drag. The
		/// lambdas read an item's hierarchy level and whether a folder is expanded.
		/// </summary>
		private readonly FolderDragDropHelper<FolderViewModel, ItemBaseViewModel> _folderDragDropHelper = new FolderDragDropHelper<FolderViewModel, ItemBaseViewModel>(i => i.HierarchyLevel, f => f.IsExpanded);

		public JobListViewFragment(Task<IListJobsModelBase> model, string loadingMessage = null) : base(model, null, true)
		{
			// A null or empty loadingMessage falls back to the localized jobs-loading text.
			_loadingString = string.IsNullOrEmpty(loadingMessage) ? Resource.LoadingJobs : loadingMessage;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			Debug("OnCreateView");
			InitBindingContext(inflater);

			// attachToRoot is false because the fragment manager attaches the returned view to the
			// container itself.
			return AndroidBindingContext.BindingInflate(Resource.Layout.JobListView, container, false);
		}

		public override void OnInitialViewSetup()
		{
			Debug("OnInitialViewSetup");
			// The text is set directly because the LoadingMessage binding is applied only after
			// the model loads.
			FragmentView.FindViewById<TextView>(Resource.Id.LoadingMessage).Text = _loadingString;
			ProgressBarPane.Visibility = ViewStates.Visible;
			SpreadSheetLayout.Visibility = ViewStates.Invisible;
			// The TypedArray must be recycled once it has been read. GetDimensionPixelOffset
			// returns the default 0 when the theme does not define the attribute.
			var styledAttributes = Context.ObtainStyledAttributes(new int[] { Resource.Attribute.DrawerArrowLineThickness });
			_leftOffsetBase = DpToPx(72) + styledAttributes.GetDimensionPixelOffset(0, 0);
			styledAttributes.Recycle();
		}

		protected override void OnModelLoadedOnUiThread(IListJobsModelBase model)
		{
			PromptText.Text = model.GetPromptText();
			// Gone rather than Invisible, so an empty prompt takes no layout space.
			PromptText.Visibility = String.IsNullOrEmpty(PromptText.Text) ? ViewStates.Gone : ViewStates.Visible;

			// The returned handle is kept so OnDestroyView can dispose the menu.
			_menuHelper = MenuHelper.CreateMenu(MenuLayoutTop, model.Menu, false);

			ProgressBarPane.Visibility = ViewStates.Gone;
			if (model.PromptUserToLogIn)
			{
				SpreadSheetLayout.Visibility = ViewStates.Gone;
				LoginPrompt.Visibility = ViewStates.Visible;
				LoginPromptText.Text = Resource.GuestPrompt1 + " " + Resource.GuestPrompt2;
				LoginPromptText.Click += (s, e) =>
				{
					model.ShowPromptUserToLogIn();
				};
				SpreadSheetLayout.Visibility = ViewStates.Gone;
			}
			SpreadSheetLayout.Visibility = ViewStates.Visible;
			// Caps column 4 at 250 dp, while column 2 stretches to take any spare width.
			SpreadSheetLayout.ColumnMaxWidths = new Dictionary<int, int> { { 4, DpToPx(250) } };
			SpreadSheetLayout.StretchColumn = 2;
			SpreadSheetLayout.RowDoubleClickOverride += () => { model.OnItemDoubleTap(); };

			DataContext = model;
			var set = this.CreateBindingSet<JobListViewFragment, ListJobsPresenter.Model>();
			set.Bind().For(v => v.BindingLoadingTask).To(m => m.LoadingTask);
			set.Bind(LoadingMessage).For(v => v.Text).To(m => m.LoadingMessage);
			set.Bind(SpreadSheetLayout).For(v => v.Model).To(m => m.SpreadSheet);
			// The string uses MvvmCross converter syntax: the sheet stays visible while it has
			// items, or while the data view model is busy even if it is empty.
			set.Bind(SpreadSheetLayout).For("Visible").To("Or(Not(IsItemsSourceEmpty), DalViewModel.IsBusy)");
			set.Apply();
			// Assigned after the bindings are applied, so drag queries from the view reach
			// CanDragRow, CanDropTo and Drop below.
			SpreadSheetLayout.DragCallback = this;
			// Formats the timestamp with the current culture, and leaves the label empty when
			// there is no refresh time.
			LastRefreshNew.Text = model.LastRefreshedDateTime != null ? Resource.LastRefreshed + model.LastRefreshedDateTime.Value.ToString(System.Globalization.CultureInfo.CurrentCulture) : string.Empty;
		}

		protected override void OnLoadingTaskStateChanged(bool isRunning, bool justStopped)
		{
			// Gone when idle, so the pane stops covering the spreadsheet.
			ProgressBarPane.Visibility = isRunning ? ViewStates.Visible : ViewStates.Gone;
		}

		private void OnDestroyViewSpecific()
		{
			_menuHelper?.Dispose();
		}

		#region SpreadSheetView.IDragDropCallback

		/// <summary>
		/// Tells the spreadsheet that drops land on rows, not in the gaps between them.
		/// </summary>
		public bool DropBetweenRows => false;

		public bool CanDragRow(int rowIndex)
		{
			// Only data view models that implement ISupportDragDrop can be dragged. The casts in
			// CanDropTo and Drop depend on this check having passed.
			return DataContext.DalViewModel is ISupportDragDrop;
		}

		public bool CanDropTo(int rowIndex, View feedbackView, out int dropBefore, out int leftOffset)
		{
			var rv = _folderDragDropHelper.CanDropTo(DataContext.SpreadSheet, (ISupportDragDrop)DataContext.DalViewModel, rowIndex, feedbackView, out dropBefore, out leftOffset);
			// The helper's offset is shifted by the fixed base indent computed in
			// OnInitialViewSetup.
			leftOffset = leftOffset + _leftOffsetBase;
			return rv;
		}

		public void Drop()
		{
			_folderDragDropHelper.Drop(DataContext.SpreadSheet, (ISupportDragDrop)DataContext.DalViewModel);
		}

		#endregion

		#region Views

		/// <summary>
		/// Each view property finds its view on first use and caches it until OnDestroyView clears
		/// the field.
		/// </summary>
		public TextView PromptText => _promptText ?? (_promptText = this.FindViewById<TextView>(Resource.Id.PromptText));

		public FlowLayout MenuLayoutTop => _menuLayoutTop ?? (_menuLayoutTop = this.FindViewById<FlowLayout>(Resource.Id.MenuLayoutTop));

		public TextView LastRefreshNew => _lastRefreshNew ?? (_lastRefreshNew = this.FindViewById<TextView>(Resource.Id.LastRefreshNew));

		public FrameLayout ProgressBarPane => _progressBarPane ?? (_progressBarPane = this.FindViewById<FrameLayout>(Resource.Id.ProgressBarPane));

		public SpreadSheetView SpreadSheetLayout => _spreadSheetLayout ?? (_spreadSheetLayout = this.FindViewById<SpreadSheetView>(Resource.Id.SpreadSheetLayout));

		public FrameLayout LoginPrompt => _loginPrompt ?? (_loginPrompt = this.FindViewById<FrameLayout>(Resource.Id.LoginPrompt));

		public Button LoginPromptText => _loginPromptText ?? (_loginPromptText = this.FindViewById<Button>(Resource.Id.LoginPromptText));

		public LinearLayout ProgressBar => _progressBar ?? (_progressBar = this.FindViewById<LinearLayout>(Resource.Id.ProgressBar));

		public TextView LoadingMessage => _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.LoadingMessage));

		/// <summary>
		/// Clears the cached views so that a recreated view hierarchy is looked up again instead of
		/// reusing stale references.
		/// </summary>
		public override void OnDestroyView()
		{
			OnDestroyViewSpecific();
			_promptText = null;
			_menuLayoutTop = null;
			_lastRefreshNew = null;
			_progressBarPane = null;
			_spreadSheetLayout = null;
			_loginPrompt = null;
			_loginPromptText = null;
			_progressBar = null;
			_loadingMessage = null;
			base.OnDestroyView();
		}

		#endregion
	}
}
