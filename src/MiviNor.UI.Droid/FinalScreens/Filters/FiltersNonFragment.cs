/*
 * Android screen for choosing filters. It loads a FilterSelectionViewModel on a background task
 * and shows a progress panel until the model arrives. It then binds an expandable filter list, a
 * collapsible quick-search row, an inch/metric switch and a wrapping strip of removable
 * active-filter chips. GetLoadingTask turns any UpdateData message into a null model, and
 * OnModelLoadedOnUiThread then raises FiltersFailedToLoad instead of building the UI. A unit
 * change runs the same OnModelLoadedOnUiThread path again, rebuilding the adapter and chips. View
 * lookups are cached in fields until OnDestroyView, which disposes the adapter and clears them.
 */
using System;
using System.Threading.Tasks;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MiviNor.Client.Infrastructure.Converters;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Client.Infrastructure.ViewModels.Workpieces;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Data;
using MiviNor.Enumerations;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using MiviNor.UI.Droid.FinalScreens.Materials;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.UI.Droid.Infrastructure.NonFragments;
using MiviNor.WPFControls.Converters;
using MvvmCross.Binding.BindingContext;
using LocalizableResource = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.UI.Droid.FinalScreens.Filters
{
	internal class FiltersNonFragment : ModelNonFragment<FilterSelectionViewModel>, IAdvancedDialogProvider
	{
		/// <summary>
		/// Static, so one converter serves every instance; GetActiveFilterView uses it to choose
		/// between a chip that shows the filter name with labels or images and a chip that shows
		/// only the filter's Label.
		/// </summary>
		private static readonly FilterImagesVisibilityConverter VisibilityConverter = new FilterImagesVisibilityConverter();
		/// <summary>
		/// Static and stateful: GetActiveFilterView writes DataSourceObject and reads Source
		/// straight after, so those two steps must stay together with nothing in between.
		/// </summary>
		private static AsyncImageConverterHelper _imageConverter = new AsyncImageConverterHelper();

		/// <summary>
		/// Chip views built by PopulateActiveFilters and placed into rows by LayOutActiveFilters;
		/// null when there are no active filters.
		/// </summary>
		private View[] _activeFilterViews;
		private FiltersAdapter _filtersAdapter;
		/// <summary>
		/// True only while OnModelLoadedOnUiThread sets UnitsSwitch.Units. If the switch raises
		/// UnitsChanged for that assignment, the handler returns at once instead of starting
		/// another unit change.
		/// </summary>
		private bool _unitsChangedLock;

		#region Views

		private LinearLayout _filtersLayout;
		public LinearLayout FiltersLayout
		{
			// Each view property finds its view by id on first access and caches it; OnDestroyView
			// resets the fields so a recreated view is looked up again.
			get { return _filtersLayout ?? (LinearLayout)(_filtersLayout = this.FindViewById(Resource.Id.FiltersLayout).JavaCast<LinearLayout>()); }
		}

		private LinearLayout _filtersHeader;
		public LinearLayout FiltersHeader
		{
			get { return _filtersHeader ?? (LinearLayout)(_filtersHeader = this.FindViewById(Resource.Id.FiltersHeader).JavaCast<LinearLayout>()); }
		}

		private UnitSwitch _unitsSwitch;
		public UnitSwitch UnitsSwitch
		{
			get { return _unitsSwitch ?? (UnitSwitch)(_unitsSwitch = FindViewById(Resource.Id.UnitsSwitch).JavaCast<UnitSwitch>()); }
		}

		private Button _filtersClear;
		public Button FiltersClear
		{
			get { return _filtersClear ?? (Button)(_filtersClear = FindViewById(Resource.Id.FiltersClear).JavaCast<Button>()); }
		}

		private ScrollView _filtersActiveScroll;
		public ScrollView FiltersActiveScroll
		{
			get { return _filtersActiveScroll ?? (ScrollView)(_filtersActiveScroll = this.FindViewById(Resource.Id.FiltersActiveScroll).JavaCast<ScrollView>()); }
		}

		private LinearLayout _filtersActive;
		public LinearLayout FiltersActive
		{
			get { return _filtersActive ?? (_filtersActive = (LinearLayout)FindViewById(Resource.Id.FiltersActive)); }
		}

		private LinearLayout _filtersQuickSearch;
		public LinearLayout FiltersQuickSearch
		{
			get { return _filtersQuickSearch ?? (LinearLayout)(_filtersQuickSearch = this.FindViewById(Resource.Id.FiltersQuickSearch).JavaCast<LinearLayout>()); }
		}

		private LinearLayout _filtersQuickSearchGroup;
		public LinearLayout FiltersQuickSearchGroup
		{
			get { return _filtersQuickSearchGroup ?? (LinearLayout)(_filtersQuickSearchGroup = this.FindViewById(Resource.Id.FiltersQuickSearchGroup).JavaCast<LinearLayout>()); }
		}

		private TextView _filtersQuickSearchGroup_Name;
		public TextView FiltersQuickSearchGroup_Name
		{
			get { return _filtersQuickSearchGroup_Name ?? (TextView)(_filtersQuickSearchGroup_Name = this.FindViewById(Resource.Id.FiltersQuickSearchGroup_Name).JavaCast<TextView>()); }
		}

		private ImageViewEx _filtersQuickSearchGroupInfoButton;
		public ImageViewEx FiltersQuickSearchGroupInfoButton
		{
			get { return _filtersQuickSearchGroupInfoButton ?? (ImageViewEx)(_filtersQuickSearchGroupInfoButton = this.FindViewById(Resource.Id.FiltersQuickSearchGroupInfoButton).JavaCast<ImageViewEx>()); }
		}

		private ImageViewEx _filtersQuickSearchGroup_Indicator;
		public ImageViewEx FiltersQuickSearchGroup_Indicator
		{
			get { return _filtersQuickSearchGroup_Indicator ?? (ImageViewEx)(_filtersQuickSearchGroup_Indicator = this.FindViewById(Resource.Id.FiltersQuickSearchGroup_Indicator).JavaCast<ImageViewEx>()); }
		}

		private LinearLayout _filtersQuickSearchItem;
		public LinearLayout FiltersQuickSearchItem
		{
			get { return _filtersQuickSearchItem ?? (LinearLayout)(_filtersQuickSearchItem = this.FindViewById(Resource.Id.FiltersQuickSearchItem).JavaCast<LinearLayout>()); }
		}

		private TextView _filtersQuickSearchItem_Name;
		public TextView FiltersQuickSearchItem_Name
		{
			get { return _filtersQuickSearchItem_Name ?? (TextView)(_filtersQuickSearchItem_Name = this.FindViewById(Resource.Id.FiltersQuickSearchItem_Name).JavaCast<TextView>()); }
		}

		private EditText _filtersQuickSearchItem_Value;
		public EditText FiltersQuickSearchItem_Value
		{
			get { return _filtersQuickSearchItem_Value ?? (EditText)(_filtersQuickSearchItem_Value = this.FindViewById(Resource.Id.FiltersQuickSearchItem_Value).JavaCast<EditText>()); }
		}

		private Button _filtersQuickSearchButton;
		public Button FiltersQuickSearchButton
		{
			get { return _filtersQuickSearchButton ?? (Button)(_filtersQuickSearchButton = this.FindViewById(Resource.Id.FiltersQuickSearchButton).JavaCast<Button>()); }
		}

		private ExpandableListView _filtersListView;
		public ExpandableListView FiltersListView
		{
			get { return _filtersListView ?? (ExpandableListView)(_filtersListView = this.FindViewById(Resource.Id.FiltersListView).JavaCast<ExpandableListView>()); }
		}

		private TextView _filtersFooterRemark;
		public TextView FiltersFooterRemark
		{
			get { return _filtersFooterRemark ?? (TextView)(_filtersFooterRemark = this.FindViewById(Resource.Id.FiltersFooterRemark).JavaCast<TextView>()); }
		}

		private LinearLayout _progressBar;
		public LinearLayout ProgressBar
		{
			get { return _progressBar ?? (LinearLayout)(_progressBar = this.FindViewById(Resource.Id.progressBar).JavaCast<LinearLayout>()); }
		}

		private TextView _loadingMessage;
		public TextView LoadingMessage
		{
			get { return _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.loadingMessage)); }
		}

		#endregion

		/// <summary>
		/// The loading task starts here, before any view exists; its result later reaches
		/// OnModelLoadedOnUiThread.
		/// </summary>
		public FiltersNonFragment ( INonFragmentLifecycleProvider lifecycleProvider, FilterSelectionViewModel model )
			: base ( lifecycleProvider, GetLoadingTask(model) , null)
		{
			// OnModelLoadedOnUiThread handles a null model by raising FiltersFailedToLoad, so
			// failure depends on null results being passed on.
			RaiseModelLoadedOnNull = true;

		}

		/// <summary>
		/// Runs UpdateData off the UI thread and returns the same model on success. Any non-null
		/// message counts as failure and gives null.
		/// </summary>
		private static async Task<FilterSelectionViewModel> GetLoadingTask(FilterSelectionViewModel newModel)
		{
			// Moved the task for single point of FilterSelextion loading
			object message = null;
			// The lambda writes the out value into the captured local, and it is read only after
			// the await, once the write is complete.
			await Task.Factory.StartNew(()=>newModel.UpdateData(out message, null));
			if (message == null)
				return newModel;
			return null;
		}

		public event EventHandler FiltersFailedToLoad;
		/// <summary>
		/// Raised only from OnModelLoadedOnUiThread when the model is null.
		/// </summary>
		protected virtual void OnFiltersFailedToLoad()
		{
			var handler = FiltersFailedToLoad;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		public override View OnCreateView ( LayoutInflater inflater, ViewGroup parent )
		{
			// attachToRoot is false, so the inflated view is returned and not added to parent
			// here.
			return inflater.Inflate(Resource.Layout.filters_nonfragment, parent, false);
		}

		/// <summary>
		/// Starts in loading state: the list is hidden and the progress panel shows the calculating
		/// text until a model arrives. Click and editor handlers are removed before being added, so
		/// a repeated setup keeps one subscription each.
		/// </summary>
		public override void OnInitialViewSetup ()
		{
			FiltersLayout.Visibility = ViewStates.Gone;
			ProgressBar.Visibility = ViewStates.Visible;
			View.FindViewById<TextView>(Resource.Id.loadingMessage).Text = LocalizableResource.CalculatingFilters;

			FiltersQuickSearchItem_Name.Text = LocalizableResource.QuickSearchText;
			FiltersQuickSearchGroup_Name.Text = LocalizableResource.QuickSearch;

			UnitsSwitch.LeftText = LocalizableResource.UnitInch;
			UnitsSwitch.RightText = LocalizableResource.UnitMetric;
			UnitsSwitch.UnitsChanged += UnitsSwitchOnUnitsChanged;

			FiltersQuickSearchGroup.Click -= QuickSearchGroupOnClick;
			FiltersQuickSearchGroup.Click += QuickSearchGroupOnClick;

			FiltersQuickSearchGroupInfoButton.Click -= QuickSearchGroupInfoOnClick;
			FiltersQuickSearchGroupInfoButton.Click += QuickSearchGroupInfoOnClick;

			FiltersQuickSearchItem_Value.EditorAction -= QuickSearchEditorAction;
			FiltersQuickSearchItem_Value.EditorAction += QuickSearchEditorAction;

			// Both buttons bind through the custom "ClickWithAlpha" target to view-model commands,
			// and the edit box binds to QuickSearchText.
			var set = this.CreateBindingSet<FiltersNonFragment, FilterSelectionViewModel>();
			set.Bind(FiltersClear).For("ClickWithAlpha").To(m=>m.ClearFiltersCommand);
			set.Bind(FiltersQuickSearchButton).For("ClickWithAlpha").To(m=>m.QuickSearchCommand);
			set.Bind(FiltersQuickSearchItem_Value).To(m=>m.QuickSearchText);
			set.Apply();
		}

		private void QuickSearchEditorAction ( object sender, TextView.EditorActionEventArgs editorActionEventArgs )
		{
			// Soft-keyboard Search, Go or Done, or a hardware Enter key-down, triggers the search.
			// For example, Done from the soft keyboard arrives with a null Event and runs the
			// command.
			if(editorActionEventArgs.ActionId == ImeAction.Search || 
						editorActionEventArgs.ActionId == ImeAction.Go ||
						editorActionEventArgs.ActionId == ImeAction.Done ||
						(editorActionEventArgs.Event != null && editorActionEventArgs.Event.Action == KeyEventActions.Down &&
						editorActionEventArgs.Event.KeyCode == Keycode.Enter))
			{
				// Shift+Enter from a hardware key event does nothing here.
				if (editorActionEventArgs.Event == null || !editorActionEventArgs.Event.IsShiftPressed)
				{
					DataContext.QuickSearchCommand.Execute();
				}				
			}
		}

		private void QuickSearchGroupInfoOnClick ( object sender, EventArgs e )
		{
			var text = LocalizableResource.QuickSearchPrompt;
			if (!String.IsNullOrEmpty(text))
			{
				// Shown above the tapped info icon, and only when the prompt text is non-empty.
				// The duration argument is -1 when the text contains a bullet character and 10000
				// otherwise.
				TooltipHelper.ShowTooltip(text, sender as View, GravityFlags.Top, (text.Contains("●") ? -1 : 10000));
			}
		}

		private void QuickSearchGroupOnClick ( object sender, EventArgs e )
		{
			// The expanded flag lives in the view model, so it survives reloads;
			// OnModelLoadedOnUiThread reapplies it through UpdateQuickSearchCollapsedState.
			DataContext.IsQuickSearchExpanded = !DataContext.IsQuickSearchExpanded;
			UpdateQuickSearchCollapsedState();
		}

		private void UpdateQuickSearchCollapsedState()
		{
			var quickSearchCollapsed = !DataContext.IsQuickSearchExpanded;
			// The indicator is rotated 180 degrees when expanded, and the search item row is
			// hidden when collapsed.
			FiltersQuickSearchGroup_Indicator.Rotation = quickSearchCollapsed ? 0 : 180;
			FiltersQuickSearchItem.Visibility = quickSearchCollapsed ? ViewStates.Gone : ViewStates.Visible;
		}

		/// <summary>
		/// Ignored while the lock is set, and ignored before the initial load has finished, because
		/// ModelTask.Result is read below. The Unit setter runs on a background task while the
		/// progress panel covers the list.
		/// </summary>
		private async void UnitsSwitchOnUnitsChanged ( object sender, EventArgs eventArgs )
		{
			if(_unitsChangedLock)
				return;
			if (ModelTask.Status !=  TaskStatus.RanToCompletion)
				return;
			var targetUnits = UnitsSwitch.Units;
			if (DataContext.Unit != targetUnits)
			{

				var changeUnitTask = Task.Factory.StartNew(() => DataContext.Unit = targetUnits);

				ProgressBar.Visibility = ViewStates.Visible;
				FiltersLayout.Visibility = ViewStates.Gone;

				await changeUnitTask;

				ProgressBar.Visibility = ViewStates.Gone;
				FiltersLayout.Visibility = ViewStates.Visible;

				// Rebuilds the adapter, chips and switch state from ModelTask.Result after the
				// unit change.
				OnModelLoadedOnUiThread(ModelTask.Result);
			}
		}

		/// <summary>
		/// For a null model, only the failure event is raised. Otherwise it sets DataContext and
		/// creates a fresh adapter. It then shows the list, syncs the switch, rebuilds the chips
		/// and places the group indicator.
		/// </summary>
		protected override void OnModelLoadedOnUiThread(FilterSelectionViewModel model)
		{
			if (model == null)
			{
				OnFiltersFailedToLoad();
				return;
			}
			DataContext = model;
			_filtersAdapter = new FiltersAdapter(model, this);
			FiltersListView.SetAdapter(_filtersAdapter);

			// Runs after SetAdapter, because ExpandGroup works on the adapter's groups; each group
			// marked IsExpanded is opened.
			for (int i = 0; i < model.Filters.Count; i++)
			{
				var filtersGroupViewModel = model.Filters[i];
				if (filtersGroupViewModel.IsExpanded)
				{
					FiltersListView.ExpandGroup(i);
				}
			}
			FiltersLayout.Visibility = ViewStates.Visible;
			ProgressBar.Visibility = ViewStates.Gone;
			// Sets the lock around the switch assignment; see _unitsChangedLock.
			_unitsChangedLock = true;
			UnitsSwitch.Units = model.Unit;
			_unitsChangedLock = false;

			// The clear button appears only when at least one filter is active.
			FiltersClear.Visibility = (model.ActiveFilters != null) && model.ActiveFilters.Count > 0 ? ViewStates.Visible : ViewStates.Gone;
			var asteriskRemark = View.FindViewById<TextView>(Resource.Id.FiltersFooterRemark);
			asteriskRemark.Text = LocalizableResource.AsteriskRemark;
			asteriskRemark.Visibility = model.ShowEldatixAsteriskRemark ? ViewStates.Visible : ViewStates.Gone;

			// PopulateActiveFilters must run before LayOutActiveFilters, which reads
			// _activeFilterViews.
			PopulateActiveFilters();
			LayOutActiveFilters();
			var parentWidth = View.Width;
			// Puts the group indicator in the rightmost 40 pixels. For example, with a width of
			// 720 the bounds are 680 to 720.
			FiltersListView.SetIndicatorBounds(parentWidth - 40, parentWidth);

			UpdateQuickSearchCollapsedState();
		}

		/// <summary>
		/// Flow layout: chips fill horizontal rows left to right, and a new row starts when the
		/// next chip would not fit. At most six rows show before the strip scrolls.
		/// </summary>
		private void LayOutActiveFilters()
		{
			var layout = FiltersActive;

			// Remove all previously lad views
			for (int i = layout.ChildCount - 1; i >= 0; i--)
			{
				(layout.GetChildAt(i) as ViewGroup)?.RemoveAllViews();
				// Each row's chips are detached before the row is removed, because an Android view
				// can have only one parent and the chips are added to new rows again.
				layout.RemoveViewAt(i);
			}

			// Exit If there is nothing to show
			if (_activeFilterViews == null || _activeFilterViews.Length == 0)
			{
				// With no chips, the whole scroll strip is hidden.
				FiltersActiveScroll.Visibility = ViewStates.Gone;
				return;
			}

			FiltersActiveScroll.Visibility = ViewStates.Visible;

			int rowHeight = 0, totalHeight = 0, rowCount = 0;
			// Rows may use the view width minus 10 pixels.
			int screenWidth = View.Width - 10;

			int myWidth = 0;

			// Current row
			LinearLayout curentRow = null;

			// Placing a new view into a row
			for (int i = 0; i < _activeFilterViews.Length; i++)
			{
				// Gettign View
				View viewToAdd = _activeFilterViews[i];

				// Measuring View
				viewToAdd.Measure(0, 0);
				// Measure(0, 0) passes unspecified specs, so MeasuredWidth is the chip's natural
				// width. A new row starts when myWidth + newWidth >= screenWidth, unless the row
				// is empty; a chip wider than the screen still gets a row of its own. For example,
				// screenWidth 710, myWidth 600 and newWidth 120 give 720, which starts a new row.
				int newWidth = viewToAdd.MeasuredWidth;

				// Start a new row if there is no row yet or the view does not fit
				if (curentRow == null || myWidth + newWidth >= screenWidth && myWidth != 0)
				{
					// Increasign row heigtht if we
					// wont exeed the minium amount of rows shown without scrolling
					if (rowCount <= 6)
					{
						// Adds the previous row's height when a row opens while rowCount is at
						// most 6, so the sum covers rows 1 to 6 only. Opening row 1 adds 0, and
						// opening row 7 adds row 6's height.
						totalHeight += rowHeight;
					}
					// Increase total row count
					rowCount++;
					// Reseting Row Height 
					rowHeight = 0;

					// Creating new row
					curentRow = new LinearLayout(layout.Context);
					// Rows fill the width and wrap their height, with 3 pixels of top and side
					// padding and none at the bottom.
					var layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.FillParent, ViewGroup.LayoutParams.WrapContent);
					curentRow.LayoutParameters = layoutParams;
					curentRow.SetGravity(GravityFlags.Left);
					curentRow.Orientation = Orientation.Horizontal;
					var padding = 3;
					curentRow.SetPadding(padding, padding, padding, 0);

					// Adding to layout
					layout.AddView(curentRow);

					// Reseting current row width
					myWidth = 0;
				}

				// Adding view to the row
				curentRow.AddView(viewToAdd, viewToAdd.LayoutParameters);

				// Adding the width
				myWidth += newWidth;

				// Setting row height
				rowHeight = Math.Max(rowHeight, viewToAdd.MeasuredHeight + 3);

			}

			// No height parameters if we wont exceed the minimum amount of rows shown uten scrolling
			FiltersActiveScroll.LayoutParameters.Height = rowCount > 6 ? totalHeight : ViewGroup.LayoutParams.WrapContent;
		}
		/// <summary>
		/// The array length comes from ModelTask.Result.ActiveFilters, while each chip is built
		/// from DataContext.ActiveFilters at the same index. That index becomes the chip's remove
		/// tag.
		/// </summary>
		private void PopulateActiveFilters()
		{
			// Clear Active Filters
			_activeFilterViews = null;
			if (ModelTask.Result.ActiveFilters == null || ModelTask.Result.ActiveFilters.Count == 0)
				return;

			// Create views
			_activeFilterViews = new View[ModelTask.Result.ActiveFilters.Count];

			for (int i = 0; i < ModelTask.Result.ActiveFilters.Count; i++)
			{
				_activeFilterViews[i] = GetActiveFilterView(DataContext.ActiveFilters[i], i);
			}
		}

		/// <summary>
		/// A chip is a FrameLayout with the active background. It holds a LinearLayout of text,
		/// labels or images, and a close icon overlaid at its right edge.
		/// </summary>
		private View GetActiveFilterView(object filter, int id)
		{
			// Side of the close icon in pixels; for example, if DpToPx(10) returns 20, size is 36.
			// The inner row's right padding of size + 10 keeps its content clear of the icon.
			var size = ViewHelper.DpToPx(10) + 16;

			// Create needed views
			// Container
			var textContainer = new FrameLayout(View.Context);
			textContainer.SetBackgroundResource(Resource.Drawable.tools_filter_backgroundactive);
			var containerParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			containerParams.SetMargins(0, 0, 5, 0);
			textContainer.LayoutParameters = containerParams;

			var textContainer2 = new LinearLayout(View.Context);
			textContainer2.SetPadding(0, 0, size + 10, 0);

			textContainer2.SetGravity(GravityFlags.Left | GravityFlags.CenterVertical);
			textContainer.AddView(textContainer2, new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, GravityFlags.CenterVertical));


			var baseText = new TextView(View.Context);
			textContainer2.AddView(baseText);
			// Converter result Visible selects the name-plus-decoration form; any other result
			// shows the filter's plain Label.
			if ((System.Windows.Visibility)VisibilityConverter.Convert(new object[]{filter}, null, null, null) == System.Windows.Visibility.Visible)
			{
				ISelectableValues iSelectableValues = filter as ISelectableValues;
				// Filters with ShowTextInsideColoredRectangle show "Name:" and then, for material
				// filters, one colored label per selected value.
				if (iSelectableValues != null && iSelectableValues.ShowTextInsideColoredRectangle)
				{
					baseText.Text = String.Format("{0}:", (filter as FilterBaseViewModel)?.Name);

					// Only this exact generic filter type gets material labels; other filters in
					// this branch show just the name. The margin cast below requires each label to
					// carry LinearLayout.LayoutParams.
					FilterSelectableValuesViewModel<IObjectDisplayInfo<IMaterialInfo>> materialFilter = filter as FilterSelectableValuesViewModel<IObjectDisplayInfo<IMaterialInfo>>;
					if (materialFilter != null)
					{
						foreach (var selectableObject in materialFilter.SelectedSelectableValues)
						{
							var materialInfo = selectableObject.ObjectData;
							var label = MaterialLabelProvider.GetLabel(materialInfo.Value.GroupName);
							((LinearLayout.LayoutParams)label.LayoutParameters).SetMargins(5,0,0,0);
							textContainer2.AddView(label);
						}
					}
				}
				else
				{
					FilterSelectableValues<IObjectDisplayInfo<string>> filterSelectableValues = filter as FilterSelectableValues<IObjectDisplayInfo<string>>;
					// Only filters of this type with HasImages get pictures; a filter that passes
					// the converter but fails both tests keeps empty text.
					if (filterSelectableValues != null && filterSelectableValues.HasImages)
					{
						baseText.Text = String.Format("{0}:", filterSelectableValues.Name);

						// Each picture is a 20 dp square with a 5 pixel left margin. Values whose
						// ImageId is 0 are skipped.
						int ImageHeight = ViewHelper.DpToPx(20);
						var itemLayoutParams = new LinearLayout.LayoutParams(ImageHeight, ImageHeight);
						itemLayoutParams.SetMargins(5,0,0,0);

						foreach (var selectableObject in filterSelectableValues.SelectedSelectableValues)
						{
							var materialInfo = selectableObject.ObjectData;
							if (materialInfo.ImageId != 0)
							{
								// Sets the shared converter's source and reads the resulting path
								// before anything else can use it.
								_imageConverter.DataSourceObject = materialInfo.ImageId;
								var imageUrl = _imageConverter.Source.UriToMobileImagePath();
								var imageView = new ImageViewEx(View.Context);
								imageView.SetUrlDrawable(imageUrl);
								textContainer2.AddView(imageView, (ViewGroup.LayoutParams)itemLayoutParams);
							}
						}
					}
				}
			}
			else
			{
				// Fallback form: the filter's Label alone.
				baseText.Text = (filter as IFilterBase)?.Label;
			}


			var remove = new ImageView(View.Context);
			var padding = 8;
			remove.SetPadding(padding, padding, padding, padding);

			remove.SetImageResource(Resource.Drawable.close);
			var removeParams = new FrameLayout.LayoutParams(size, size, GravityFlags.Right);
			removeParams.SetMargins(10,0,5,0);
			textContainer.AddView(remove, removeParams);
			// On Remove Action
			remove.Tag = id;
			// The tag holds the chip's index into ActiveFilters; OnRemoveFilterClick uses it to
			// pick the filter to remove.
			remove.Click += OnRemoveFilterClick;

			return textContainer;
		}

        /// <summary>
        /// Looks up the tapped filter by the index in the icon's tag and runs RemoveFilterCommand
        /// with it. Any exception from the lookup or the command goes to
        /// Bootstrapper.HandleException and is not rethrown to the click dispatcher.
        /// </summary>
        private void OnRemoveFilterClick ( object sender, EventArgs e )
		{
			try
			{
				DataContext.RemoveFilterCommand.Execute(DataContext.ActiveFilters[(int) (sender as View).Tag]);
			}
			catch ( Exception exc )
			{
				Bootstrapper.HandleException( exc );
			}
		}

        /// <summary>
        /// Resolves a fresh WorkpieceMaterialOptionsViewModel and runs ShowOptions(true) on a
        /// background task. It returns null when no option was chosen; otherwise it returns two
        /// strings, the material group followed by the description.
        /// </summary>
        public async Task< string[] > ShowAdvancedMaterialDialog ()
		{
			var materialOptionsViewModel = Bootstrapper.Container.Resolve<WorkpieceMaterialOptionsViewModel>();
			await Task.Run(() => materialOptionsViewModel.ShowOptions(true));
			if ( !materialOptionsViewModel.OptionSelected )
				return null; // Canceled

			var materialDescription = materialOptionsViewModel.ActiveMaterial.Material;

			return new string[]
			{
				materialDescription.MaterialGroup,
				materialDescription.Description
			};
		}
		/// <summary>
		/// Disposes the adapter built in OnModelLoadedOnUiThread, and nulls it so a second call
		/// does nothing.
		/// </summary>
		private void OnDestroyViewSpecific()
		{
			if (_filtersAdapter != null)
			{
				_filtersAdapter.Dispose();
				_filtersAdapter = null;
			}
		}

		/// <summary>
		/// Clears every cached view field so lookups start again against the next inflated view.
		/// The base teardown runs last, after the adapter is gone.
		/// </summary>
		public override void OnDestroyView()
		{
			OnDestroyViewSpecific();
			_filtersLayout = null;
			_filtersHeader = null;
			_unitsSwitch = null;
			_filtersClear = null;
			_filtersActiveScroll = null;
			_filtersActive = null;
			_filtersQuickSearch = null;
			_filtersQuickSearchGroup = null;
			_filtersQuickSearchGroup_Name = null;
			_filtersQuickSearchGroupInfoButton = null;
			_filtersQuickSearchGroup_Indicator = null;
			_filtersQuickSearchItem = null;
			_filtersQuickSearchItem_Name = null;
			_filtersQuickSearchItem_Value = null;
			_filtersQuickSearchButton = null;
			_filtersListView = null;
			_filtersFooterRemark = null;
			_progressBar = null;
			_loadingMessage = null;
			base.OnDestroyView();
		}
	}
}
