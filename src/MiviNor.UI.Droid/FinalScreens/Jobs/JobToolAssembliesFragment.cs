/*
 * Shows a job's tool assemblies in a spreadsheet, with up and down buttons, a top menu, a note
 * about items that are not included and a download menu dialog. When the model task finishes,
 * OnModelLoadedOnUiThread sets up the spreadsheet, subscribes to model events and applies the
 * bindings. Each time the bound spreadsheet changes, the enabled state of the up and down buttons
 * is refreshed. Drag reordering keeps the dragged row and target row in fields across CanDragRow,
 * CanDropTo and Drop, then hands the model's move task to the workflow aggregator with a
 * reordering message. OnDestroy removes the event handlers, and OnDestroyView disposes the menu
 * and clears cached views.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.MobilePresenters;
using MiviNor.MobilePresenters.Presenters;
using MiviNor.MobilePresenters.Presenters.AssemblyView;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.UI.Droid.Extensions;
using MiviNor.MobilePresenters.Models;
using static MiviNor.UI.Droid.Infrastructure.ViewHelper;

namespace MiviNor.UI.Droid.FinalScreens.Jobs
{
	public class JobToolAssembliesFragment : FragmentModelBase<AssemblySummaryMobileViewModel>, View.IOnClickListener, SpreadSheetView.IDragCallback
	{
		private IDisposable _menuHelper;
		/// <summary>
		/// Fixed indent reported as the drop feedback's left offset: DpToPx(72) plus the theme's
		/// drawer arrow line thickness.
		/// </summary>
		private int _leftOffsetBase;
		private RelativeLayout _contentLayout;
		private FlowLayout _menuLayoutTop;
		private View _headerOffset;
		private LinearLayout _jobToolAssembliesUpDownButtons;
		private ImageButton _jobToolAssembliesUpButton;
		private ImageButton _jobToolAssembliesDownButton;
		private LinearLayout _bottomLayout;
		private TextView _jobToolAssembliesIncludedItemsNote;
		private SpreadSheetView _spreadSheetLayout;
		private FrameLayout _progressBar;
		private TextView _loadingMessage;

		public JobToolAssembliesFragment(Task<AssemblySummaryMobileViewModel> model) : base(model)
		{
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			Debug("OnCreateView");
			InitBindingContext(inflater);

			return AndroidBindingContext.BindingInflate(Resource.Layout.JobToolAssemblies, container, false);
		}

		public override void OnInitialViewSetup()
		{
			// Both arrows share one listener, and OnClick tells them apart by view id.
			View.FindViewById<ImageView>(Resource.Id.JobToolAssembliesUpButton).SetOnClickListener(this);
			View.FindViewById<ImageView>(Resource.Id.JobToolAssembliesDownButton).SetOnClickListener(this);
			FragmentView.FindViewById<TextView>(Resource.Id.LoadingMessage).Text = Resource.LoadingData;
			// Content stays hidden and both arrows stay disabled until the model arrives.
			ContentLayout.Visibility = ViewStates.Gone;
			BindingUpEnabled = false;
			BindingDownEnabled = false;
			var styledAttributes = Context.ObtainStyledAttributes(new int[] { Resource.Attribute.DrawerArrowLineThickness });
			_leftOffsetBase = ViewHelper.DpToPx(72) + styledAttributes.GetDimensionPixelOffset(0, 0);
			styledAttributes.Recycle();
		}

		protected override void OnModelLoadedOnUiThread(AssemblySummaryMobileViewModel model)
		{
			Debug("OnModelLoaded");
			ContentLayout.Visibility = ViewStates.Visible;
			SpreadSheetLayout.ColumnMaxWidths.Add(0, DpToPx(500));
			SpreadSheetLayout.StretchColumn = 2;
			SpreadSheetLayout.Model = model.SpreadSheet;
			SpreadSheetLayout.RowDoubleClickOverride += model.ApplyDefaultAction;
			SpreadSheetLayout.DragCallback = this;
			SpreadSheetLayout.ColumnMaxWidths = new Dictionary<int, int> { { 2, DpToPx(250 ) } };
			_menuHelper = MenuHelper.CreateMenu(MenuLayoutTop, model.Menu, false);
			// Removing the handler before adding it keeps a repeated load from subscribing
			// OnShowDownloadMenu twice.
			model.ShowDownloadMenu -= OnShowDownloadMenu;
			model.ShowDownloadMenu += OnShowDownloadMenu;
			// Watches for ShowPartLegend changes; OnDestroy removes this handler.
			model.PropertyChanged += ModelOnPropertyChanged;
			JobToolAssembliesIncludedItemsNote.Text = Resource.ItemsAreNotIncluded;

			DataContext = model;
			var set = this.CreateBindingSet<JobToolAssembliesFragment, AssemblySummaryMobileViewModel>();
			set.Bind(ProgressBar).For("Visible").To(m => m.DalViewModel.IsBusy);
			set.Bind(LoadingMessage).To(m => m.DalViewModel.WaitMessage);
			set.Bind().For(v => v.BindingSpreadSheet).To(m => m.SpreadSheet);
			set.Bind(SpreadSheetLayout).For("Visible").To("Not(DalViewModel.IsItemsSourceEmpty)");
			set.Apply();
			// Sets the note's first state, because PropertyChanged reports only later changes.
			UpdateNotIncludedItemsVisiblity();
		}

		public override void OnDestroy()
		{
			// Result is read only after the task has run to completion, so the handlers are
			// removed only from a model that was actually delivered.
			if (ModelTask.Status == TaskStatus.RanToCompletion && ModelTask.Result != null)
			{
				ModelTask.Result.PropertyChanged -= ModelOnPropertyChanged;
				ModelTask.Result.ShowDownloadMenu -= OnShowDownloadMenu;
			}
			base.OnDestroy();
		}

		private void ModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(AssemblySummaryMobileViewModel.ShowPartLegend))
				UpdateNotIncludedItemsVisiblity();
		}

		private void UpdateNotIncludedItemsVisiblity()
		{
			// Before DataContext is assigned there is no model, so the note stays hidden.
			if (DataContext != null)
				JobToolAssembliesIncludedItemsNote.Visibility = DataContext.ShowPartLegend ? ViewStates.Visible : ViewStates.Gone;
			else
				JobToolAssembliesIncludedItemsNote.Visibility = ViewStates.Gone;
		}

		private void OnShowDownloadMenu(object sender, ShowDownloadMenuEventArgs e)
		{
			var downloadMenuDialog = new DownloadModelDialog(this.Activity);
			downloadMenuDialog.Show(e.MenuItems);
		}

		#region Binding
		/// <summary>
		/// Used only as a binding target; the getter returns nothing useful. Each new spreadsheet
		/// is pushed into the view, and the arrow states are re-read from the model.
		/// </summary>
		public SpreadSheetModel BindingSpreadSheet
		{
			get { return null; }
			set
			{
				SpreadSheetLayout.Model = value;
				BindingUpEnabled = DataContext.UpEnabled;
				BindingDownEnabled = DataContext.DownEnabled;
			}
		}

		public bool BindingUpEnabled
		{
			get { return false; }
			set
			{
				JobToolAssembliesUpButton.Enabled = value;
				// A disabled arrow is dimmed to 35% opacity and a enabled one is fully opaque.
				JobToolAssembliesUpButton.Alpha = value ? 1f : 0.35f;
			}
		}

		public bool BindingDownEnabled
		{
			get { return false; }
			set
			{
				JobToolAssembliesDownButton.Enabled = value;
				JobToolAssembliesDownButton.Alpha = value ? 1f : 0.35f;
			}
		}
		#endregion Binding

		private void OnDestroyViewSpecific()
		{
			_menuHelper?.Dispose();
		}

		public void OnClick(View v)
		{
			// Clicks that come before the model task completes are ignored.
			if (!ModelTask.IsCompleted)
				return;

			if (v.Id == Resource.Id.JobToolAssembliesUpButton)
			{
				// Checks UpEnabled again at click time, so a stale enabled button cannot move past
				// the model's limit.
				if (ModelTask.Result.UpEnabled)
					ModelTask.Result.UpClick();
			}
			else if (v.Id == Resource.Id.JobToolAssembliesDownButton)
			{
				if (ModelTask.Result.DownEnabled)
					ModelTask.Result.DownClick();
			}
		}

		#region SpreadSheetView.IDragDropCallback

		/// <summary>
		/// Tells the spreadsheet that drop positions fall between rows.
		/// </summary>
		public bool DropBetweenRows => true;

		/// <summary>
		/// Index of the dragged visible row, where -1 means not yet known. CanDragRow and Drop
		/// reset it, and the first CanDropTo of a drag fills it in.
		/// </summary>
		private int _draggedRow = -1;

		public bool CanDragRow(int rowIndex)
		{
			_draggedRow = -1;

			// Dragging is allowed only when exactly one visible row is selected and the model says
			// the row is movable; with two selected rows this returns false.
			return DataContext.SpreadSheet.VisibleRows.FindAll(r => r.IsSelected).Count == 1 && DataContext.IsRowMovable(rowIndex);
		}

		private int _dropTargetRow = -1;
		public bool CanDropTo(int rowIndex, View feedbackView, out int dropBefore, out int leftOffset)
		{
			var rows = DataContext.SpreadSheet.VisibleRows;
			if (_draggedRow == -1)
				_draggedRow = rows.FindIndex(r => r.IsSelected);
			int dropRow = rowIndex;
			// Moves forward to the first row at or after the hovered one whose model is an
			// AssemblyViewModel. With rows 3–4 not assemblies and row 5 an assembly, hovering row
			// 3 gives 5; with no assembly below, the target becomes rows.Count, meaning after the
			// last row.
			for (; dropRow < rows.Count; dropRow++)
			{
				var row = rows[dropRow];
				var item = row.Model;
				if (item is AssemblyViewModel)
					break;
			}
			_dropTargetRow = dropRow;
			
			dropBefore = dropRow;

			leftOffset = _leftOffsetBase;
			// The feedback view's first child must be an ImageView; it shows a check or a stop
			// icon depending on whether the model allows the move.
			bool result = DataContext.IsMovingAllowed(_draggedRow, _dropTargetRow);
			((ImageView)((ViewGroup)feedbackView).GetChildAt(0)).SetImageResource(result ? Resource.Drawable.check : Resource.Drawable.stop);
			return result;
		}

		public void Drop()
		{
			// Checks again with the stored indices, because the last CanDropTo result may not hold
			// any more.
			if (DataContext.IsMovingAllowed(_draggedRow, _dropTargetRow))
			{
				DataContext.MoveRow(_draggedRow, _dropTargetRow);
				// Shows loading progress with the reordering message while the model's row-moving
				// task runs.
				Bootstrapper.Container.Resolve<WorkflowAggregatorAndroid>().StartLoading(DataContext.RowMovingTask, Resource.ReorderingAssemblies);
			}
			// Resets both indices so the next drag starts fresh.
			_draggedRow = -1;
			_dropTargetRow = -1;
		}

		#endregion

		#region Views

		public RelativeLayout ContentLayout => _contentLayout ?? (_contentLayout = this.FindViewById<RelativeLayout>(Resource.Id.ContentLayout));

		public FlowLayout MenuLayoutTop => _menuLayoutTop ?? (_menuLayoutTop = this.FindViewById<FlowLayout>(Resource.Id.MenuLayoutTop));

		public View HeaderOffset => _headerOffset ?? (_headerOffset = this.FindViewById<View>(Resource.Id.HeaderOffset));

		public LinearLayout JobToolAssembliesUpDownButtons => _jobToolAssembliesUpDownButtons ?? (_jobToolAssembliesUpDownButtons = this.FindViewById<LinearLayout>(Resource.Id.JobToolAssembliesUpDownButtons));

		public ImageButton JobToolAssembliesUpButton => _jobToolAssembliesUpButton ?? (_jobToolAssembliesUpButton = this.FindViewById<ImageButton>(Resource.Id.JobToolAssembliesUpButton));

		public ImageButton JobToolAssembliesDownButton => _jobToolAssembliesDownButton ?? (_jobToolAssembliesDownButton = this.FindViewById<ImageButton>(Resource.Id.JobToolAssembliesDownButton));

		public LinearLayout BottomLayout => _bottomLayout ?? (_bottomLayout = this.FindViewById<LinearLayout>(Resource.Id.BottomLayout));

		public TextView JobToolAssembliesIncludedItemsNote => _jobToolAssembliesIncludedItemsNote ?? (_jobToolAssembliesIncludedItemsNote = this.FindViewById<TextView>(Resource.Id.JobToolAssembliesIncludedItemsNote));

		public SpreadSheetView SpreadSheetLayout => _spreadSheetLayout ?? (_spreadSheetLayout = this.FindViewById<SpreadSheetView>(Resource.Id.SpreadSheetLayout));

		public FrameLayout ProgressBar => _progressBar ?? (_progressBar = this.FindViewById<FrameLayout>(Resource.Id.ProgressBar));

		public TextView LoadingMessage => _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.LoadingMessage));

		public override void OnDestroyView()
		{
			OnDestroyViewSpecific();
			_contentLayout = null;
			_menuLayoutTop = null;
			_headerOffset = null;
			_jobToolAssembliesUpDownButtons = null;
			_jobToolAssembliesUpButton = null;
			_jobToolAssembliesDownButton = null;
			_bottomLayout = null;
			_jobToolAssembliesIncludedItemsNote = null;
			_spreadSheetLayout = null;
			_progressBar = null;
			_loadingMessage = null;
			base.OnDestroyView();
		}

		#endregion
	}
}
