/*
 * Hosts a tree-view screen that shows either a grid of items or a hierarchical layout, with an
 * optional filter sidebar, a tiles/help-me-decide switch and a bottom units panel.
 * OnInitialViewSetup shows the progress bar and hides the content. OnModelLoadedOnUiThread then
 * sets the DataContext and reveals whichever parts the loaded model provides. Grid clicks go to
 * the model's items, scrolling of the grid or the hierarchical scroll toggles a bottom shadow, and
 * sidebar width changes resize the main content. Views are found lazily, cached in fields and
 * released in OnDestroyView.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.App.Admin;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MiviNor.CommonMobile.Presenters.ToolAdvisor;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using Switch = MiviNor.UI.Droid.Infrastructure.Switch;

namespace MiviNor.UI.Droid.FinalScreens.TreeView
{
  public class TreeViewFragment : FragmentModelBaseTaskbar<ITreeViewCalculatedModel>, 
    AdapterView.IOnItemClickListener, AbsListView.IOnScrollListener, ViewTreeObserver.IOnScrollChangedListener
  {
    /// <summary>
    /// Kept for its loading message, while the base class receives the calculated model.
    /// </summary>
    private readonly TreeViewUIModel _treeModel;
    private TreeViewAdapter _adapter;

    private LinearLayout _mainLayout;
    private TextView _title;
    private Switch _viewSwitch;
    private FrameLayout _gridViewContainer;
    private GridView _gridView;
    private ScrollView _hierarchicalScroll;
    private HierarchicalLayout _hierarchicalLayout;
    private View _bottomShadow;
    private LinearLayout _bottomPanel;
    private TextView _bottomSwitchTo;
    private ImageViewEx _bottomImage;
    private SidebarLayout _sidebar;
    private LinearLayout _progressBar;
    private TextView _loadingMessage;

    public TreeViewFragment(TreeViewUIModel model) : base(model.CalculatedModel, model, true)
    {
      _treeModel = model;
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      // Sets up the binding context from this inflater, then inflates without attaching to the
      // container; the host attaches the returned view.
      InitBindingContext(inflater);
      return inflater.Inflate(Resource.Layout.FragmentTreeView, container, false);
    }

    public override void OnInitialViewSetup()
    {
      Debug("OnInitialViewSetup");

      // Sidebar events are hooked here and unhooked in OnDestroyViewSpecific.
      Sidebar.HasShadow = false;
      Sidebar.WidthChanged += SidebarWidthChanged;
      Sidebar.OpenChanged += SidebarOpenChanged;
      GridView.OnItemClickListener = this;
      // Starts in the loading state: progress visible, title and grid hidden until a model
      // arrives.
      ProgressBar.Visibility = ViewStates.Visible;
 
      LoadingMessage.Text = _treeModel.LoadingMessage;
      Title.Visibility = ViewStates.Gone;
      GridView.Visibility = ViewStates.Gone;
      Sidebar.Model = null;
    }
    
    private void BottomImageOnClick(object sender, EventArgs eventArgs)
    {
      // Acts only once a model with a bottom panel is loaded; the cast matches
      // OnModelLoadedOnUiThread, which attaches this handler only for a
      // SwitchUnitsTreeViewBottomPanel.
      if (DataContext != null && DataContext.BottomPanel != null)
        ((SwitchUnitsTreeViewBottomPanel) DataContext.BottomPanel).Command.Execute(null);
    }

    private void ViewSwitchOnRightCheckedChanged(object sender, EventArgs eventArgs)
    {
      // Right checked selects HelpMeDecide and left selects Tiles; this does nothing unless the
      // top panel is a smart-search panel.
      if (DataContext?.TopPanel is SmartSearchTreeViewTopPanel smartSearchModel)
        smartSearchModel.CurrentView = ViewSwitch.RightChecked ?
          Enumerations.Constants.FindView.HelpMeDecide : Enumerations.Constants.FindView.Tiles;
    }

    private void SidebarWidthChanged(object sender, View.ScrollChangeEventArgs e)
    {
      // Content width is the parent's width minus the sidebar's horizontal scroll; for example, a
      // 1080 px parent with ScrollX 300 gives 780 px.
      var width = ((View) MainLayout.Parent).Width - e.ScrollX;

      // Skips the relayout when the width is unchanged.
      if (MainLayout.Width != width)
      {
        RelayoutWidth(MainLayout, width);
        RelayoutWidth(Title, width);
        RelayoutWidth(GridViewContainer, width);
        RelayoutWidth(BottomShadow, width);
        RelayoutWidth(BottomPanel, width);
      }
    }

    private void RelayoutWidth(View view, int newWidth)
    {
      // Only visible views are moved, and Layout sets their right edge directly without a layout
      // pass.
      if (view.Visibility == ViewStates.Visible)
        view.Layout(view.Left, view.Top, newWidth, view.Bottom);
    }
    
    private void SidebarOpenChanged(object sender, EventArgs e)
    {
      // Records the sidebar state on the filters, so a later load restores it through
      // SlideoutDistance, then requests a full layout.
      if (DataContext?.Filters != null)
        DataContext.Filters.FiltersShown = Sidebar.IsOpen;
      
      MainLayout.RequestLayout();
    }

    protected override ViewGroup GetExceptionContainer(object exceptionMessage)
    {
      // Returns null before the view exists; otherwise the message is placed in the grid
      // container.
      if (FragmentView == null)
        return null;

      return FragmentView.FindViewById<ViewGroup>(Resource.Id.GridViewContainer);
    }

    protected override void OnExceptionMessage(object exceptionMessage, out bool callOnModelLoadedOnUiThreadAfterwards)
    {
      base.OnExceptionMessage(exceptionMessage, out callOnModelLoadedOnUiThreadAfterwards);
      
      if ((exceptionMessage is Client.Infrastructure.ViewModels.NotificationMessageViewModel))
      {
        // this will hide the progress bar
        callOnModelLoadedOnUiThreadAfterwards = true;
        return;
      }

      // Any other message only hides the progress bar and leaves the content as it is.
      ProgressBar.Visibility = ViewStates.Gone;
    }

    protected override void OnModelLoadedOnUiThread(ITreeViewCalculatedModel model)
    {
      Debug("OnModelLoadedOnUIThread");

      DataContext = model;
      ProgressBar.Visibility = ViewStates.Gone;

      // A hierarchical model uses the hierarchical layout, so the grid branch below is skipped for
      // it.
      var hierarchicalTree = DataContext as HierarchicalTreeViewModel;
      
      // An empty, non-hierarchical model leaves the grid hidden.
      if (model.Items.Count > 0 && hierarchicalTree == null)
      {
        // The title shows only for a feature-sequence model with a non-empty title.
        if (model is FeatureSequenceTreeViewModel && !string.IsNullOrEmpty(((FeatureSequenceTreeViewModel) model).Title))
        {
          Title.Text = ((FeatureSequenceTreeViewModel) model).Title;
          Title.Visibility = ViewStates.Visible;
        }
        else
        {
          Title.Visibility = ViewStates.Gone;
        }
        
        // The adapter is created with the current model's Items; later loads replace it so it
        // always holds the loaded items list.
        if (_adapter == null)
        {
          _adapter = new TreeViewAdapter(model.Items);
          GridView.Adapter = _adapter;
        }
        else
        {
          // The old adapter is disposed only after the grid has switched over, so the grid never
          // points at a disposed adapter.
          var oldAdapter = _adapter;
          _adapter = new TreeViewAdapter(model.Items);
          GridView.Adapter = _adapter;
          oldAdapter.Dispose();
        }

        GridView.Visibility = ViewStates.Visible;
      }
      
      // Filters are set up only for non-hierarchical models: the sidebar opens fully if filters
      // were shown before and stays closed otherwise.
      if (hierarchicalTree != null)
      {
        ((View) HierarchicalLayout.Parent).Visibility = ViewStates.Visible;
        HierarchicalLayout.Items = hierarchicalTree.HierarchicalItems;
      }
      else
      if (model.Filters != null && model.Filters.FiltersAvailable)
      {
        Sidebar.Model = model.SidePanelMobileViewModel;
        Sidebar.SlideoutDistance = model.Filters.FiltersShown ? Sidebar.MaxSlideoutDistance : 0;
      }

      var smartSearchModel = model.TopPanel as SmartSearchTreeViewTopPanel;
      if (smartSearchModel != null)
      {
        ViewSwitch.Visibility = ViewStates.Visible;
        ViewSwitch.LeftText = Common.ClientLocalizableResources.Resource.TilesView;
        ViewSwitch.RightText = Common.ClientLocalizableResources.Resource.HelpMeDecide;
        ViewSwitch.RightChecked = smartSearchModel.CurrentView == Enumerations.Constants.FindView.HelpMeDecide;
        // Removed before adding, so repeated loads keep a single handler on the switch.
        ViewSwitch.RightCheckedChanged -= ViewSwitchOnRightCheckedChanged;
        ViewSwitch.RightCheckedChanged += ViewSwitchOnRightCheckedChanged;
      }
      
      var bottomPanel = model.BottomPanel as SwitchUnitsTreeViewBottomPanel;
      if (bottomPanel != null)
      {
        BottomPanel.Visibility = ViewStates.Visible;
        BottomSwitchTo.Text = bottomPanel.Text;
        BottomImage.SetImageResource(ImageHelper.ConvertToResourceId(bottomPanel.ButtonImage.Url));
        
        // Turns off clipping to padding and registers both scroll listeners, so the bottom shadow
        // follows whichever view is scrolled.
        GridView.SetClipToPadding(false);
        GridView.SetOnScrollListener(this);
        HierarchicalScroll.ViewTreeObserver.AddOnScrollChangedListener(this);
        // Removed before adding, so repeated loads run the command once per click.
        BottomImage.Click -= BottomImageOnClick;
        BottomImage.Click += BottomImageOnClick;
      }
    }

    private void OnDestroyViewSpecific()
    {
      // Each cleanup is guarded by a field check because the view may never have been looked up;
      // reading the property here would call FindViewById instead.
      if (_sidebar != null)
      {
        _sidebar.WidthChanged -= SidebarWidthChanged;
        _sidebar.OpenChanged -= SidebarOpenChanged;
        _sidebar.Dispose();
      }

      if (_hierarchicalScroll != null)
        _hierarchicalScroll.ViewTreeObserver.RemoveOnScrollChangedListener(this);

      if (_adapter != null)
      {
        _adapter.Dispose();
        _adapter = null;
      }

      if (_gridView != null)
      {
        _gridView.OnItemClickListener = null;
        _gridView.Dispose();
      }
    }

    public void UpdateModel(Task<TreeViewModel> model)
    {
      Debug("UpdateModel");
    }

    public void OnItemClick(AdapterView parent, View view, int position, long id)
    {
      // Ignores positions outside the loaded item list, and disabled items ignore clicks.
      if (ModelTask != null && position >= 0 && position < ModelTask.Result.Items.Count)
      {
        var item = ModelTask.Result.Items[position];

        if (item.Enabled)
          item.Click();
      }
    }

    public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
    {
      // A total of 0 leaves the shadow as it is.
      if (totalItemCount == 0)
        return; // it's probably still loading and we'll show shadow by default
      
      // Index one past the last visible item; for example, 10 plus 6 gives 16, which is below a
      // total of 20, so more items follow.
      var lastVisibleItemIndex = firstVisibleItem + visibleItemCount;

      // The shadow also shows when all items are reached but the last child's bottom runs past the
      // list's height and is cut off.
      var wasEverScrolledDown = lastVisibleItemIndex < totalItemCount ||
        view.Height - view.GetChildAt(view.ChildCount - 1).Bottom < 0;
      // we want shadow to signify that something more follows, but if we've scrolled all the way down, why show it?

      BottomShadow.Visibility = wasEverScrolledDown ? ViewStates.Visible : ViewStates.Gone;
    }

    public void OnScrollStateChanged(AbsListView view, ScrollState scrollState)
    {
    }

    public void OnScrollChanged()
    {
      // The tree observer also reports other scrolls, so these are ignored while the hierarchical
      // scroll is hidden.
      if (HierarchicalScroll.Visibility != ViewStates.Visible)
        return;

      // Bottom of the visible region in content coordinates: a height of 800 and ScrollY of 200
      // give 1000, so a 1200 px layout still has content below and the shadow shows.
      var scrollViewHeight = HierarchicalScroll.Height + HierarchicalScroll.ScrollY;
      var wasEverScrolledDown = scrollViewHeight < HierarchicalLayout.Height;

      BottomShadow.Visibility = wasEverScrolledDown ? ViewStates.Visible : ViewStates.Gone;
    }

    public LinearLayout MainLayout
    {
      // Each view property finds its view on first use and caches it until OnDestroyView.
      get { return _mainLayout ?? (_mainLayout = this.FindViewById<LinearLayout>(Resource.Id.MainLayout)); }
    }

    public TextView Title
    {
      get { return _title ?? (_title = this.FindViewById<TextView>(Resource.Id.Title)); }
    }

    public Switch ViewSwitch
    {
      get { return _viewSwitch ?? (_viewSwitch = this.FindViewById<Switch>(Resource.Id.ViewSwitch)); }
    }

    public FrameLayout GridViewContainer
    {
      get { return _gridViewContainer ?? (_gridViewContainer = this.FindViewById<FrameLayout>(Resource.Id.GridViewContainer)); }
    }

    public GridView GridView
    {
      get { return _gridView ?? (_gridView = this.FindViewById<GridView>(Resource.Id.GridView)); }
    }

    public ScrollView HierarchicalScroll
    {
      get { return _hierarchicalScroll ?? (_hierarchicalScroll = this.FindViewById<ScrollView>(Resource.Id.HierarchicalScroll)); }
    }

    public HierarchicalLayout HierarchicalLayout
    {
      get { return _hierarchicalLayout ?? (_hierarchicalLayout = this.FindViewById<HierarchicalLayout>(Resource.Id.HierarchicalLayout)); }
    }

    public View BottomShadow
    {
      get { return _bottomShadow ?? (_bottomShadow = this.FindViewById<View>(Resource.Id.BottomShadow)); }
    }

    public LinearLayout BottomPanel
    {
      get { return _bottomPanel ?? (_bottomPanel = this.FindViewById<LinearLayout>(Resource.Id.BottomPanel)); }
    }

    public TextView BottomSwitchTo
    {
      get { return _bottomSwitchTo ?? (_bottomSwitchTo = this.FindViewById<TextView>(Resource.Id.BottomSwitchTo)); }
    }

    public ImageViewEx BottomImage
    {
      get { return _bottomImage ?? (_bottomImage = this.FindViewById<ImageViewEx>(Resource.Id.BottomImage)); }
    }

    public SidebarLayout Sidebar
    {
      get { return _sidebar ?? (_sidebar = this.FindViewById<SidebarLayout>(Resource.Id.Sidebar)); }
    }

    public LinearLayout ProgressBar
    {
      get { return _progressBar ?? (_progressBar = this.FindViewById<LinearLayout>(Resource.Id.ProgressBar)); }
    }

    public TextView LoadingMessage
    {
      get { return _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.LoadingMessage)); }
    }

    public override void OnDestroyView()
    {
      // Listeners are detached and the adapter disposed before the fields are cleared, because
      // that cleanup reads those fields.
      OnDestroyViewSpecific();
      _mainLayout = null;
      _title = null;
      _viewSwitch = null;
      _gridViewContainer = null;
      _gridView = null;
      _hierarchicalScroll = null;
      _hierarchicalLayout = null;
      _bottomShadow = null;
      _bottomPanel = null;
      _bottomSwitchTo = null;
      _bottomImage = null;
      _sidebar = null;
      _progressBar = null;
      _loadingMessage = null;
      base.OnDestroyView();
    }
  }
}
