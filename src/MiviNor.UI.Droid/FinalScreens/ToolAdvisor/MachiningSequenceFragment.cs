/*
 * Shows a machining sequence page as a row of tab buttons, one per tab in the page model, above
 * the active tab's step description, spreadsheet, loading indicator and error text. When the model
 * is loaded, OnModelLoadedOnUiThread builds the buttons and subscribes to the model's ActiveTab
 * changes and to its Tabs list changes. Each switch of the active tab goes through
 * UpdateActiveTab, which replaces a per-tab binder that feeds the tab's description, loading
 * message, loading task, spreadsheet and exception into the views. Button order in TabLayout
 * mirrors the order of model.Tabs, so list-change indexes are used directly as child indexes.
 * OnDestroyView drops the subscriptions, disposes the binders and menu, removes the buttons and
 * clears the cached view lookups.
 */
#pragma warning disable 108
using Android.App;

using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Text.Util;
using MiviNor.Common;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.CommonMobile.Presenters.ToolAdvisor;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.Enumerations;
using Bindings = MiviNor.UI.Droid.Infrastructure.Bindings;
using Environment = System.Environment;

namespace MiviNor.UI.Droid.FinalScreens.ToolAdvisor {
    /// <summary>
    /// The base receives an already completed task wrapping the given model, so the
    /// ModelTask.Result reads throughout the class return at once instead of waiting.
    /// </summary>
    class MachiningSequenceFragment : FragmentModelBaseTaskbar<FeatureSequencePagePresenter.Model> {
        public MachiningSequenceFragment(FeatureSequencePagePresenter.Model model) : base(Task.FromResult(model), null, true) { }

        /// <summary>
        /// Binder on the page model; created when the model loads and disposed when the view is
        /// destroyed.
        /// </summary>
        private Bindings.ModelBinder<FeatureSequencePagePresenter.Model> _modelBinder;
        /// <summary>
        /// Binder on whichever tab is active; disposed and rebuilt on every active-tab change so a
        /// previously active tab can no longer write into the shared views.
        /// </summary>
        private Bindings.ModelBinder<IFeatureSequenceTabModel> _activeTabModelBinder;
        /// <summary>
        /// Handle returned by MenuHelper.CreateMenu; disposed together with the binders during view
        /// teardown.
        /// </summary>
        private IDisposable _menuHelper;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.MachiningSequencePage, container, false);
        }

        /// <summary>
        /// Puts the page into its loading look before the model arrives: content hidden, progress
        /// shown with the BestSequence message. The |= keeps the button's existing paint flags and
        /// only adds underlining.
        /// </summary>
        public override void OnInitialViewSetup()
        {
            ToggleRecommended.PaintFlags |= PaintFlags.UnderlineText;
            SpreadSheetLayout.Visibility = ViewStates.Gone;
            StepDescription.Visibility = ViewStates.Gone;
            StepProgressBar_LoadingMessage.Text = MiviNor.Common.ClientLocalizableResources.Resource.BestSequence;
            StepProgressBar.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Buttons for the tabs that already exist are added before ListChanged is subscribed, so
        /// later list events start from a TabLayout that matches Tabs index for index.
        /// UpdateActiveTab is also called directly to show the tab that is active at load time.
        /// </summary>
        protected override void OnModelLoadedOnUiThread(FeatureSequencePagePresenter.Model model)
        {
            _modelBinder = new Bindings.ModelBinder<FeatureSequencePagePresenter.Model>(model);
            InfoText.Text = MiviNor.Common.ClientLocalizableResources.Resource.NotifyOfAvailableNotification;
            InfoFrame.Visibility = ViewStates.Gone;
            StrategyTitle.Text = model.Header;
			StrategyDescription.Text = model.Description;
            // Tab i becomes child i of TabLayout, preserving the order that list-change events
            // rely on.
            for (int i = 0; i < ModelTask.Result.Tabs.Count; i++)
            {
                AddTab(i, Activity.LayoutInflater);
            }
            _modelBinder.BindOnPropertyChanged(m => m.ActiveTab, UpdateActiveTab);
            ToggleRecommended.Click += ToggleRecommendedOnClick;
            model.Tabs.ListChanged += TabsOnListChanged;
            ToggleRecommended.Text = MiviNor.Common.ClientLocalizableResources.Resource.ViewAlternateChoices;
            StepProgressBar.Visibility = ViewStates.Visible;
            UpdateActiveTab();
			_menuHelper = MenuHelper.CreateMenu(MenuLayout, model.Menu, false);
        }

		/// <summary>
		/// Keeps TabLayout in step with model.Tabs by position. For example, with tabs [A, B], an
		/// ItemAdded with NewIndex 1 inflates a button and inserts it between A's and B's buttons.
		/// </summary>
		private void TabsOnListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    AddTab(e.NewIndex, LayoutInflater.FromContext(Activity));
                    break;
                case ListChangedType.ItemDeleted:
                    // For a deletion, NewIndex is the position the item occupied, which is the
                    // button to remove.
                    RemoveTab(e.NewIndex);
                    break;
                case ListChangedType.ItemChanged:
                    {
                        // ItemChanged only restyles the existing button at that index, copying its
                        // selected background, padding and header from the tab.
                        if (TabLayout.ChildCount > 0)
                        {
                            var button = (Button)TabLayout.GetChildAt(e.NewIndex);
                            button.SetBackgroundResource(ModelTask.Result.Tabs[e.NewIndex].IsActive ? Resource.Color.TabButtonBackgroundSelected : Resource.Color.TabButtonBackgroundNotSelected);
                            button.SetPadding(10, 0, 10, 0);
                            button.Text = ModelTask.Result.Tabs[e.NewIndex].Header;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// The tab model is stored in the button's Tag through ObjectWrapper so the shared click
        /// handler can find which tab was pressed. Inserting at index, not appending, keeps the
        /// button order aligned with Tabs.
        /// </summary>
        void AddTab(int index, LayoutInflater inflater)
        {
            var tabModel = ModelTask.Result.Tabs[index];
            var button = (Button)inflater.Inflate(Resource.Layout.MachiningSequenceTabButtonLayout, TabLayout, false);
            button.Text = tabModel.Header;
            button.SetBackgroundResource(tabModel.IsActive ? Resource.Color.TabButtonBackgroundSelected : Resource.Color.TabButtonBackgroundNotSelected);
            button.SetPadding(10, 0, 10, 0);
            button.Click += TabButtonOnClick;
            button.Tag = new ObjectWrapper<IFeatureSequenceTabModel>(tabModel);
            TabLayout.AddView(button, index);
        }

        /// <summary>
        /// Unhooks and removes the button at index. During teardown it stops there. Otherwise, if
        /// the removed tab was the active one and tabs remain, the first tab is switched to; e.g.
        /// tabs [A, B, C] with B active, B deleted, leaves [A, C] and A is activated. With no
        /// active tab, the active tab still present, or an empty list, the display is refreshed
        /// directly.
        /// </summary>
        void RemoveTab(int index, bool isDestroying = false)
        {
            TabLayout.GetChildAt(index).Click -= TabButtonOnClick;
            TabLayout.RemoveViewAt(index);
            if (isDestroying)
            {
                return;
            }
            var activeTab = ModelTask.Result.ActiveTab;
            var tabs = ModelTask.Result.Tabs;
            if (activeTab != null && !tabs.Contains(activeTab) && tabs.Count > 0)
            {
                tabs[0].SwitchToThisTab();
            }
            else
            {
                UpdateActiveTab();
            }
        }

        /// <summary>
        /// Recovers the tab model placed in the Tag by AddTab and asks it to become active.
        /// </summary>
        void TabButtonOnClick(object sender, EventArgs eventArgs)
        {
            ((ObjectWrapper<IFeatureSequenceTabModel>)((View)sender).Tag).Value.SwitchToThisTab();
        }

        /// <summary>
        /// The old binder is disposed first so the previous tab's property changes stop reaching
        /// the views. The views are then reset to the loading look; with no active tab they stay
        /// that way. Otherwise the new binder is wired, and UpdateAllViews plus the direct calls
        /// after it apply the tab's current values, since the bound callbacks cover later changes.
        /// </summary>
        void UpdateActiveTab()
        {
            if (_activeTabModelBinder != null)
            {
                _activeTabModelBinder.Dispose();
                _activeTabModelBinder = null;
            }
            SpreadSheetLayout.Visibility = ViewStates.Gone;
            StepDescription.Visibility = ViewStates.Gone;
            InfoFrame.Visibility = ViewStates.Gone;
            StepProgressBar.Visibility = ViewStates.Visible;
            var tab = ModelTask.Result.ActiveTab;
            if (tab == null)
            {
                return;
            }
            _activeTabModelBinder = new Bindings.ModelBinder<IFeatureSequenceTabModel>(tab);
            _activeTabModelBinder.BindOneWay(StepDescription, v => v.Text, m => m.Description);
            _activeTabModelBinder.BindOneWay(StepProgressBar_LoadingMessage, v => v.Text, m => m.LoadingMessage);
            _activeTabModelBinder.BindOnPropertyChanged(m => m.LoadingTask, SetLoadingTask);
            _activeTabModelBinder.BindOnPropertyChanged(m => m.SpreadSheet, () =>
            {
                ShowTabSpreadsheet(tab);
            });
            _activeTabModelBinder.BindOnPropertyChanged(m => m.ExceptionMessage, () =>
            {
                ShowTabException(tab);
            });
            _activeTabModelBinder.UpdateAllViews();
            SetLoadingTask();
            ShowTabSpreadsheet(tab);
            ShowTabException(tab);
        }

        /// <summary>
        /// Visibility changes are posted to the view's queue and guarded by IsAlive because the
        /// view may be gone by the time they run. For a pending task the bar is shown, and a
        /// continuation later hides it, but only if the current active tab's LoadingTask is absent
        /// or complete. The continuation therefore does not hide the bar while a newer tab or task
        /// is still loading.
        /// </summary>
        public void SetLoadingTask()
        {
            var task = ModelTask.Result.ActiveTab.LoadingTask;
            if (task == null || task.IsCompleted)
            {
                FragmentView.Post(() =>
                {
                    if (IsAlive())
                    {
                        StepProgressBar.Visibility = ViewStates.Gone;
                    }
                });
                return;
            }
            FragmentView.Post(() =>
            {
                if (IsAlive())
                {
                    StepProgressBar.Visibility = ViewStates.Visible;
                }
            });
            task.ContinueWith(t =>
            {
                if (IsAlive())
                {
                    FragmentView.Post(() =>
                    {
                        if (IsAlive() && ModelTask.Result.ActiveTab != null)
                        {
                            var loadingTask = ModelTask.Result.ActiveTab.LoadingTask;
                            if (loadingTask == null || loadingTask.IsCompleted)
                            {
                                StepProgressBar.Visibility = ViewStates.Gone;
                            }
                        }
                    });
                }
            });
        }

        /// <summary>
        /// The tab is captured by the binding lambdas, so the method checks that it is still active
        /// and still in Tabs before touching the shared views. When the check fails, nothing
        /// changes and nothing is hidden.
        /// </summary>
        void ShowTabSpreadsheet(IFeatureSequenceTabModel tab)
        {
            if (tab.IsActive && tab.SpreadSheet != null && ModelTask.Result.Tabs.Contains(tab))
            {
                StepDescription.Visibility = ViewStates.Visible;
                SpreadSheetLayout.Model = tab.SpreadSheet;
                SpreadSheetLayout.Visibility = ViewStates.Visible;
                InfoFrame.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Shows the error frame in place of the spreadsheet when the tab still qualifies. The text
        /// is built as Message, a space, the support email, then optionally " Or website", then
        /// optionally two line breaks plus chat text and URL. With Message M, email E and website W
        /// it reads "M E &lt;Or&gt; W". AutoLinkMask All makes the addresses and links in it
        /// tappable.
        /// </summary>
        void ShowTabException(IFeatureSequenceTabModel tab)
        {
            if (tab.IsActive && ((IExceptionContainer)tab).ExceptionMessage != null && ModelTask.Result.Tabs.Contains(tab))
            {
                StepDescription.Visibility = ViewStates.Visible;

                SpreadSheetLayout.Visibility = ViewStates.Gone;
                InfoFrame.Visibility = ViewStates.Visible;
                var notificationViewModel = Bootstrapper.CreateNotificationScreenViewModel(((IExceptionContainer)tab).ExceptionMessage);
                if (notificationViewModel != null)
                {
                    InfoText.AutoLinkMask = MatchOptions.All;
                    InfoText.Text = notificationViewModel.NotificationViewModel.Message + " " + notificationViewModel.NotificationViewModel.SupportEmailAddress;
                    if (!string.IsNullOrEmpty(notificationViewModel.NotificationViewModel.SupportWebsite))
                    {
                        InfoText.Text = InfoText.Text + " " + MiviNor.Common.ClientLocalizableResources.Resource.Or + " " + notificationViewModel.NotificationViewModel.SupportWebsite;
                    }
                    if (notificationViewModel.NotificationViewModel.IsLiveChatAvailable)
                    {
                        InfoText.Text += string.Format("{0}{0}{1} {2}", Environment.NewLine, notificationViewModel.NotificationViewModel.LiveChatText, notificationViewModel.NotificationViewModel.LiveChatUrl);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the active tab's loading task finished successfully; a missing tab, a
        /// missing task, or a task that is pending, faulted or cancelled is ignored.
        /// </summary>
        void ToggleRecommendedOnClick(object sender, EventArgs eventArgs)
        {
            if (ModelTask.Result.ActiveTab?.LoadingTask?.Status == TaskStatus.RanToCompletion)
            {
                ModelTask.Result.ActiveTab.ExecuteAlternativeChoicesButton();
            }
        }

        /// <summary>
        /// Undoes what OnModelLoadedOnUiThread set up. The buttons are removed from last to first
        /// with isDestroying set, so removal triggers no tab switching or view updates during
        /// teardown.
        /// </summary>
        void OnDestroyViewSpecific()
        {
            ToggleRecommended.Click -= ToggleRecommendedOnClick;
			ModelTask.Result.Tabs.ListChanged -= TabsOnListChanged;
            if (_modelBinder != null)
            {
                _modelBinder.Dispose();
            }
            if (_activeTabModelBinder != null)
            {
                _activeTabModelBinder.Dispose();
            }
			if (_menuHelper != null)
			{
				_menuHelper.Dispose();
			}
            while (TabLayout.ChildCount > 0)
            {
                RemoveTab(TabLayout.ChildCount - 1, isDestroying:true);
            }
        }
	/// <summary>
	/// Each view is looked up once on first access and cached in the field below.
	/// StepProgressBar_LoadingMessage is searched inside StepProgressBar rather than the whole
	/// view.
	/// </summary>
	public Android.Widget.LinearLayout TopLayout { get { return _topLayout ?? (_topLayout = this.FindViewById<Android.Widget.LinearLayout>(Resource.Id.TopLayout)); } }
	public Android.Widget.TextView StrategyTitle { get { return _strategyTitle ?? (_strategyTitle = this.FindViewById<Android.Widget.TextView>(Resource.Id.StrategyTitle)); } }
	public Android.Widget.TextView StrategyDescription { get { return _strategyDescription ?? (_strategyDescription = this.FindViewById<Android.Widget.TextView>(Resource.Id.StrategyDescription)); } }
	public Android.Widget.LinearLayout MenuLayout { get { return _menuLayout ?? (_menuLayout = this.FindViewById<Android.Widget.LinearLayout>(Resource.Id.MenuLayout)); } }
	public Android.Widget.RelativeLayout TabContentLayout { get { return _tabContentLayout ?? (_tabContentLayout = this.FindViewById<Android.Widget.RelativeLayout>(Resource.Id.TabContentLayout)); } }
	public Android.Widget.TextView StepDescription { get { return _stepDescription ?? (_stepDescription = this.FindViewById<Android.Widget.TextView>(Resource.Id.StepDescription)); } }
	public Android.Widget.LinearLayout InfoFrame { get { return _infoFrame ?? (_infoFrame = this.FindViewById<Android.Widget.LinearLayout>(Resource.Id.InfoFrame)); } }
	public Android.Widget.TextView InfoText { get { return _infoText ?? (_infoText = this.FindViewById<Android.Widget.TextView>(Resource.Id.InfoText)); } }
	public Android.Widget.Button ToggleRecommended { get { return _toggleRecommended ?? (_toggleRecommended = this.FindViewById<Android.Widget.Button>(Resource.Id.ToggleRecommended)); } }
	public Android.Widget.LinearLayout TabLayout { get { return _tabLayout ?? (_tabLayout = this.FindViewById<Android.Widget.LinearLayout>(Resource.Id.TabLayout)); } }
	public Android.Widget.TextView StepProgressBar_LoadingMessage { get { return _stepProgressBar_LoadingMessage ?? (_stepProgressBar_LoadingMessage = StepProgressBar.FindViewById<Android.Widget.TextView>(Resource.Id.loadingMessage)); } }
	public Android.Widget.LinearLayout StepProgressBar { get { return _stepProgressBar ?? (_stepProgressBar = this.FindViewById<Android.Widget.LinearLayout>(Resource.Id.StepProgressBar)); } }
	public MiviNor.UI.Droid.Infrastructure.SpreadSheetView SpreadSheetLayout { get { return _spreadSheetLayout ?? (_spreadSheetLayout = this.FindViewById<MiviNor.UI.Droid.Infrastructure.SpreadSheetView>(Resource.Id.SpreadSheetLayout)); } }

	/// <summary>
	/// Cache fields behind the view properties; OnDestroyView clears them so a later view does not
	/// reuse views from a destroyed one.
	/// </summary>
	private Android.Widget.LinearLayout _topLayout;
	private Android.Widget.TextView _strategyTitle;
	private Android.Widget.TextView _strategyDescription;
	private Android.Widget.LinearLayout _menuLayout;
	private Android.Widget.RelativeLayout _tabContentLayout;
	private Android.Widget.TextView _stepDescription;
	private Android.Widget.LinearLayout _infoFrame;
	private Android.Widget.TextView _infoText;
	private Android.Widget.Button _toggleRecommended;
	private Android.Widget.LinearLayout _tabLayout;
	private Android.Widget.TextView _stepProgressBar_LoadingMessage;
	private Android.Widget.LinearLayout _stepProgressBar;
	private MiviNor.UI.Droid.Infrastructure.SpreadSheetView _spreadSheetLayout;

	/// <summary>
	/// The specific teardown runs first, while the cached views are still reachable through the
	/// properties, then the caches are cleared before the base teardown.
	/// </summary>
	public override void OnDestroyView()
	{
		OnDestroyViewSpecific();
	_topLayout = null;
	_strategyTitle = null;
	_strategyDescription = null;
	_menuLayout = null;
	_tabContentLayout = null;
	_stepDescription = null;
	_infoFrame = null;
	_infoText = null;
	_toggleRecommended = null;
	_tabLayout = null;
	_stepProgressBar_LoadingMessage = null;
	_stepProgressBar = null;
	_spreadSheetLayout = null;
	base.OnDestroyView();
        }
    }
}
