/*
 * Shows a messaging center as a cancelable alert dialog whose tabs and spreadsheet content come
 * from a presenter model. OnCreateDialog builds the view, and OnShow waits for the model's loading
 * task while a placeholder tab and the loading indicator are shown. Once loading finishes, OnShow
 * builds the tab strip from Model.Tabs, configures the spreadsheet columns and binds three
 * write-only properties to the model. Tab clicks set the model's selected tab, and the binding
 * then recolours the tabs, swaps the spreadsheet content and moves the CanExecuteChanged
 * subscription. OnDestroyView unsubscribes from the tab collection, closes the model and drops the
 * cached views.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.CommonMobile.Helpers;
using MiviNor.MobilePresenters.Presenters.User.MessagingCenter;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using Android.Views;

namespace MiviNor.UI.Droid.FinalScreens.MessagingCenter
{
  /// <summary>
  /// Also listens for its own dialog being shown, because loading and binding start in OnShow
  /// rather than when the dialog is created.
  /// </summary>
  public class MessagingCenterDialog : FragmentBase, IDialogInterfaceOnShowListener
  {
    public UserMessagingCenterPresenter.Model Model { get; set; }
    public MessagingCenterDialog(UserMessagingCenterPresenter.Model model)
    {
      Model = model;
    }

    /// <summary>
    /// Created only in OnShow, after the model has loaded and the dialog is still showing.
    /// </summary>
    MvxFluentBindingDescriptionSet<MessagingCenterDialog, UserMessagingCenterPresenter.Model> _set;
    /// <summary>
    /// The mark-all-as-read button of the active tab, the only tab button wired to
    /// MarkAllAsReadClick; it is replaced when another tab is clicked.
    /// </summary>
    private View _currentMarkAsReadButton;
    /// <summary>
    /// The latest task passed to BindingLoadingTask; continuations compare against it so that only
    /// the newest task can clear the loading state.
    /// </summary>
    Task _loadingTask;

    public override Dialog OnCreateDialog(Bundle savedInstanceState)
    {
      var builder = new AlertDialog.Builder(Activity);
      // Inflated without a parent because the builder's SetView supplies the container.
      var view = Activity.LayoutInflater.Inflate(Resource.Layout.MESSAGING_CENTER_DIALOG_LAYOUT, null);

      InitBindingContext(Activity.LayoutInflater);
      DialogView = view;
      SpreadSheetLayout.SetBackgroundResource(Resource.Drawable.MessagingCenterPanelBackground);
      ViewHelper.FixOneDpPadding(SpreadSheetLayout);

      builder.SetView(view).SetCancelable(true);
      var dialog = builder.Create();

      // Loading and binding are deferred to OnShow, so they begin only once the dialog is on
      // screen.
      dialog.SetOnShowListener(this);
      dialog.SetCanceledOnTouchOutside(true);
      return dialog;
    }

    /// <summary>
    /// The code after the await runs only when the model task has finished, so it re-checks that
    /// the dialog is still showing before touching any views.
    /// </summary>
    public async void OnShow(IDialogInterface dialog)
    {
      BindingContext.DataContext = Model;

      LoadingMessage.Text = Model.DalModel.WaitMessage;
      SetLoading(true);
      // A green placeholder tab with empty text is shown while loading; RemoveAllViews below
      // clears it before the real tabs are added.
      AddDummyTab();

      try
      {
        // Any exception from loading dismisses the dialog and returns without creating bindings.
        await Model.LoadingTask;
      }
      catch (Exception)
      {
        dialog.Dismiss();
        return;
      }

      // The user may have closed the dialog or the fragment may be gone while loading, so views
      // are touched only if both are still alive.
      if (dialog is AlertDialog a && a.IsShowing && IsAlive())
      {
        _set = this.CreateBindingSet<MessagingCenterDialog, UserMessagingCenterPresenter.Model>();
        ProgressBar.Visibility = ViewStates.Gone;
        TabLayout.RemoveAllViews();
        // Existing tabs are replayed as a single Add event starting at index 0, and later
        // additions arrive through CollectionChanged. For example, with three tabs NewItems holds
        // three entries and AddTab runs for each of them in order.
        if (Model.Tabs.Count > 0)
          OnTabsChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, Model.Tabs, 0));
        Model.Tabs.CollectionChanged += OnTabsChanged;

        SpreadSheetLayout.FixedRowHeight = false;
        // Caps column 0 at 100 dp, converted to pixels.
        SpreadSheetLayout.ColumnMaxWidths = new Dictionary<int, int>
        {
          { 0, ViewHelper.DpToPx(100) }
        };

        //make the middle column stretch
        SpreadSheetLayout.StretchColumn = 1;

        //if the table is wider than the layout, squash the stretchable column
        SpreadSheetLayout.SquashStretchColumn = true;
        SpreadSheetLayout.FixedRowHeight = false;

        //the only column we need to measure is the one that is stretchable
        SpreadSheetLayout.ColumnsToMeasure = new[] { 1 }.ToList();

        //when ViewModel requests, close ourselves
        Model.DalModel.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(x => Dialog?.Cancel()).AndDoNothing();

        // The three target properties are write-only sinks whose getters return null; the binding
        // drives their setters whenever the model values change.
        _set.Bind().For(v => v.BindingSelectedTab).To(m => m.DalModel.SelectedTab);
        _set.Bind().For(v => v.BindingLoadingTask).To(m => m.LoadingTask);
        _set.Bind().For(v => v.BindingLoadingMessage).To(m => m.LoadingMessage);
        _set.Apply();

        // The selected tab's command is observed; BindingSelectedTab moves the subscription to
        // tabs selected later.
        ObserveSelectedTab(Model.DalModel.SelectedTab);
      }
    }

    private UserNotificationCenterTabViewModel _observedTab;

    /// <summary>
    /// Does nothing for the tab already observed; otherwise moves the handler from the old tab's
    /// command to the new one, so the handler is never attached twice. Passing null only detaches
    /// it.
    /// </summary>
    private void ObserveSelectedTab(UserNotificationCenterTabViewModel tab)
    {
      if (tab == _observedTab)
        return;
      if (_observedTab != null)
        _observedTab.MarkAllAsReadCommand.CanExecuteChanged -= MarkAllAsReadCommand_CanExecuteChanged;
      _observedTab = tab;
      if (tab != null)
        tab.MarkAllAsReadCommand.CanExecuteChanged += MarkAllAsReadCommand_CanExecuteChanged;
    }

    /// <summary>
    /// Reads the model's currently selected tab rather than the sender, so visibility always
    /// follows the current selection.
    /// </summary>
    private void MarkAllAsReadCommand_CanExecuteChanged(object sender, System.EventArgs e)
    {
      UpdateMarkAsReadButtonVisibility(Model.DalModel.SelectedTab.CanMarkAllAsRead);
    }

    /// <summary>
    /// The setter makes the previous button invisible (it keeps its space) and then shows or hides
    /// the new one from the selected tab's CanMarkAllAsRead. For this reason
    /// Model.DalModel.SelectedTab must be set whenever the setter runs.
    /// </summary>
    private View CurrentMarkAsReadButton
    {
      get => _currentMarkAsReadButton;
      set
      {
        if (_currentMarkAsReadButton != null)
          _currentMarkAsReadButton.Visibility = ViewStates.Invisible;
        _currentMarkAsReadButton = value;

        UpdateMarkAsReadButtonVisibility(Model.DalModel.SelectedTab.CanMarkAllAsRead);
      }
    }
    /// <summary>
    /// Ignores values unless the fragment is shown as a dialog that still exists, then recolours
    /// every tab and loads the active tab's spreadsheet.
    /// </summary>
    public UserNotificationCenterTabViewModel BindingSelectedTab
    {
      get { return null; }
      set
      {
        Debug($"SelTab: {value}");
        if (!ShowsDialog || Dialog == null)
          return;

        ObserveSelectedTab(value);

        // Tab views whose Tag carries no wrapped tab, such as the placeholder, are skipped.
        for (int i = 0; i < TabLayout.ChildCount; i++) //refresh the tab layouts
        {
          var tabLayout = TabLayout.GetChildAt(i);
          if (tabLayout.Tag is ObjectWrapper<IMessageCenterTab> t)
          {
            tabLayout.SetBackgroundResource(t.Value.IsActive ? Resource.Drawable.ButtonGreenMedium : Resource.Drawable.ButtonRedMedium);

            if (t.Value.IsActive)
              SpreadSheetLayout.Model = t.Value.SpreadSheet;
          }
        }
      }
    }

    /// <summary>
    /// ImageButton derives from ImageView, so the tab buttons pass this type check.
    /// </summary>
    public void UpdateMarkAsReadButtonVisibility(bool canMarkAsRead)
    {
      if (CurrentMarkAsReadButton != null && CurrentMarkAsReadButton is ImageView)
        CurrentMarkAsReadButton.Visibility = canMarkAsRead? ViewStates.Visible: ViewStates.Invisible;
    }

    public Task BindingLoadingTask  //null = don't care, Task = started when null, completed when loaded
    {
      get { return null; }
      set
      {
        _loadingTask = value;
        // A null or completed task gives false, so only a running task shows the indicator.
        bool isDownloading = _loadingTask?.IsCompleted == false;
        SetLoading(isDownloading);

        // The continuation runs off the UI thread, so Post moves the update back to it. The
        // identity check stops a stale task from hiding a newer one's indicator: if task A is set
        // and then task B, A finishing later leaves the indicator on.
        if (isDownloading)
          _loadingTask.ContinueWith(t => ProgressBar.Post(
                                                          () =>
                                                          {
                                                            if (t == _loadingTask)
                                                              SetLoading(false);
                                                          }));
      }
    }

    private void SetLoading(bool value)
    {
      ProgressBar.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
      // Disabling both the tab strip and the content during loading blocks tab switches until the
      // data arrives.
      TabContentLayout.Enabled = !value; //"gray out" data if loading new one
      TabLayout.Enabled = !value;
    }

    public string BindingLoadingMessage
    {
      get { return null; }
      set { LoadingMessage.Text = value; }
    }

    /// <summary>
    /// Only Add is handled; other actions such as Remove or Reset leave the tab strip unchanged.
    /// </summary>
    void OnTabsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (e.Action == NotifyCollectionChangedAction.Add)
      {
        Debug($"AddTab at {e.NewStartingIndex}");
        for (int i = 0; i < e.NewItems.Count; i++) //usually there is only 1 new item being added, but better safe than sorry
          AddTab((IMessageCenterTab)e.NewItems[i]);
      }
    }

    private void AddDummyTab()
    {
      // The tab strip is passed so the new view gets matching layout params, but it is not
      // attached here; the explicit AddView below adds it.
      var tab = (RelativeLayout)Activity.LayoutInflater.Inflate(Resource.Layout.MESSAGING_CENTER_TAB_LAYOUT, _tabLayout, false);
      tab.FindViewById<TextView>(Resource.Id.text).Text = string.Empty;
      tab.SetBackgroundResource(Resource.Drawable.ButtonGreenMedium);
      // Weight 1 gives each tab an equal share of the strip's spare width.
      tab.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, 1);
      TabLayout.AddView(tab);
    }

    private void AddTab(IMessageCenterTab tab)
    {

      // Views are built only while the fragment is shown as a dialog.
      if (ShowsDialog && Dialog != null)
      {
        if (tab == null)
          Debug("AddTab: got null!");

        var newTab = (RelativeLayout)Activity.LayoutInflater.Inflate(Resource.Layout.MESSAGING_CENTER_TAB_LAYOUT, _tabLayout, false);
        var textView = newTab.FindViewById<TextView>(Resource.Id.text);
        var markAllAsReadButton = newTab.FindViewById<ImageButton>(Resource.Id.markAllAsReadBtn);
        textView.Text = tab.Header;

        newTab.SetBackgroundResource(tab.IsActive ? Resource.Drawable.ButtonGreenMedium : Resource.Drawable.ButtonRedMedium);
        // Only the active tab's button becomes the current button and gets the click handler; the
        // buttons on other tabs stay unwired until their tab is clicked.
        if (tab.IsActive)
        {
          CurrentMarkAsReadButton = markAllAsReadButton;
          CurrentMarkAsReadButton.Click += MarkAllAsReadClick;
        }

        newTab.Click += TabButtonOnClick;
        // The tab is wrapped so it can sit in the view's Tag; BindingSelectedTab and
        // TabButtonOnClick read it back from there.
        newTab.Tag = new ObjectWrapper<IMessageCenterTab>(tab);
        newTab.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, 1);

        TabLayout.AddView(newTab);
      }
    }

    /// <summary>
    /// The selection is set first, so the CurrentMarkAsReadButton setter checks the newly selected
    /// tab's CanMarkAllAsRead. The click handler then moves from the old button to the clicked
    /// tab's button.
    /// </summary>
    private void TabButtonOnClick(object sender, System.EventArgs e)
    {
      var layout = (RelativeLayout)sender;
      var tab = ((ObjectWrapper<IMessageCenterTab>)layout.Tag).Value;

      Model.DalModel.SelectedTab = tab.DalModel;
      CurrentMarkAsReadButton.Click -= MarkAllAsReadClick;//remove eventHandler forwhe previous tab's button
      CurrentMarkAsReadButton = layout.FindViewById<ImageButton>(Resource.Id.markAllAsReadBtn);//update reference to new button
      CurrentMarkAsReadButton.Click += MarkAllAsReadClick;// add eventhandler forthe new tab's button
    }

    /// <summary>
    /// Called from OnDestroyView before the cached views are dropped.
    /// </summary>
    void OnDestroyViewSpecific()
    {
      if (Model != null)
      {
        Model.Tabs.CollectionChanged -= OnTabsChanged;
        Model.Close();
      }
    }

    /// <summary>
    /// Re-checks CanMarkAllAsRead before executing, because the button may be clicked before its
    /// visibility has been updated.
    /// </summary>
    private void MarkAllAsReadClick(object sender, System.EventArgs e)
    {
      if (Model.DalModel.SelectedTab.CanMarkAllAsRead)
        Model.DalModel.SelectedTab.MarkAllAsReadCommand.Execute(null);
    }

    /// <summary>
    /// Views are looked up once and cached; OnDestroyView clears them so a recreated view is looked
    /// up afresh.
    /// </summary>
    private LinearLayout _tabContentLayout;
    private LinearLayout _tabLayout;
    private SpreadSheetView _spreadSheetLayout;
    private LinearLayout _progressBar;
    private TextView _loadingMessage;

    public LinearLayout TabContentLayout => _tabContentLayout ?? (_tabContentLayout = this.FindViewById<LinearLayout>(Resource.Id.tab_content_layout));
    public LinearLayout TabLayout => _tabLayout ?? (_tabLayout = this.FindViewById<LinearLayout>(Resource.Id.tab_layout));
    public SpreadSheetView SpreadSheetLayout => _spreadSheetLayout ?? (_spreadSheetLayout = this.FindViewById<SpreadSheetView>(Resource.Id.spreadSheetLayout));
    public LinearLayout ProgressBar => _progressBar ?? (_progressBar = this.FindViewById<LinearLayout>(Resource.Id.progressbar));
    public TextView LoadingMessage => _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.loading_message));

    /// <summary>
    /// Runs cleanup while the model is still referenced, then clears the caches, then calls the
    /// base.
    /// </summary>
    public override void OnDestroyView()
    {
      OnDestroyViewSpecific();

      _tabContentLayout = null;
      _tabLayout = null;
      _spreadSheetLayout = null;
      _progressBar = null;
      _loadingMessage = null;
      base.OnDestroyView();
    }
  }
}
