/*
 * Shows an availability dialog whose content is split into tabs, and each tab carries its own
 * result that may still be loading. OnCreateDialog builds an AlertDialog around an inflated
 * layout. Once the base class delivers the model, one button is added per tab and the tab marked
 * active is shown. Picking a tab recolors the buttons, moves the IsActive flags and calls
 * SetActiveTab. SetActiveTab shows a progress panel while the tab's result is pending, then fills
 * the header, spreadsheet, rows and note, or shows an error view when the result is null. The
 * counter in _setActiveTabRequest stops late results of earlier selections from overwriting the
 * current one.
 */
using System;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Presenters.ProductView.Availability;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;

namespace MiviNor.UI.Droid.FinalScreens.ProductView
{
    public class AvailabilityDialog : FragmentModelBase<AvailabilityPresenter.Model>
    {
        #region Widgets
        private LinearLayout _availabilityDialogContent;
        private TextView _availabilityDialogTextHeader;
        private LinearLayout _availabilityDialogList;
        private TextView _otherItemsDoNotSupportGA;
        private TextView _availabilityDialogTextNote;
        private LinearLayout _tabLayout;
        private SpreadSheetView _spreadSheetLayout;
        private LinearLayout _progressBar;
        private TextView _loadingMessage;

        /// <summary>
        /// Each widget property finds its view on first access and caches it in the field above.
        /// OnDestroyView clears these fields so that the next access looks up the views of the new
        /// hierarchy instead of returning detached ones.
        /// </summary>
        public LinearLayout AvailabilityDialogContent => _availabilityDialogContent ?? (_availabilityDialogContent = this.FindViewById<LinearLayout>(Resource.Id.available_dialog_content));
        public TextView AvailabilityDialogTextHeader => _availabilityDialogTextHeader ?? (_availabilityDialogTextHeader = this.FindViewById<TextView>(Resource.Id.available_dialog_text_header));
        public LinearLayout AvailabilityDialogList => _availabilityDialogList ?? (_availabilityDialogList = this.FindViewById<LinearLayout>(Resource.Id.available_dialog_list));
        public TextView OtherItemsDoNotSupportGA => _otherItemsDoNotSupportGA ?? (_otherItemsDoNotSupportGA = this.FindViewById<TextView>(Resource.Id.otherItemsDoNotSupportGA));
        public TextView AvailabilityDialogTextNote => _availabilityDialogTextNote ?? (_availabilityDialogTextNote = this.FindViewById<TextView>(Resource.Id.available_dialog_text_note));
        public LinearLayout TabLayout => _tabLayout ?? (_tabLayout = this.FindViewById<LinearLayout>(Resource.Id.available_tab_layout));
        public SpreadSheetView SpreadSheetLayout => _spreadSheetLayout ?? (_spreadSheetLayout = this.FindViewById<SpreadSheetView>(Resource.Id.available_spreadsheet));
        public LinearLayout ProgressBar => _progressBar ?? (_progressBar = this.FindViewById<LinearLayout>(Resource.Id.progress_bar));
        public TextView LoadingMessage => _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.loading_message));
        #endregion

        public override void OnDestroyView()
        {
            // Specific cleanup runs before the fields are cleared, while the widgets can still be
            // reached.
            OnDestroyViewSpecific();

            _availabilityDialogContent = null;
            _availabilityDialogTextHeader = null;
            _availabilityDialogList = null;
            _otherItemsDoNotSupportGA = null;
            _availabilityDialogTextNote = null;
            _tabLayout = null;
            _spreadSheetLayout = null;
            _progressBar = null;
            _loadingMessage = null;

            base.OnDestroyView();
        }

        /// <summary>
        /// Counts SetActiveTab calls, and each call keeps its own number. Only the call whose
        /// number still matches after its await may update the widgets. Example: tab A is picked
        /// (request 1) and waits, then tab B is picked (request 2) and renders. When A's result
        /// arrives, 1 no longer equals 2, so A's continuation does nothing.
        /// </summary>
        private int _setActiveTabRequest;

        /// <summary>
        /// The model is already available, so it is wrapped as a task result for the base class.
        /// OnCreateDialog reads ModelTask.Result from it to set the title.
        /// </summary>
        public AvailabilityDialog(AvailabilityPresenter.Model model) : base(TaskHelper.FromResult(model))
        {
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var activity = MainActivity.Instance;
            var builder = new AlertDialog.Builder(activity);
            var inflater = activity.LayoutInflater;
            // The binding context is set up before the layout is inflated. The inflated view is
            // kept in DialogView so that OnCreateView can tell the dialog already owns the
            // content.
            InitBindingContext(inflater);
            DialogView = inflater.Inflate(Resource.Layout.available_dialog, null);
            // The OK handler is empty because an AlertDialog button dismisses the dialog by
            // itself.
            builder.SetView(DialogView)
                .SetTitle(ModelTask.Result.Title)
                .SetPositiveButton(MiviNor.Common.ClientLocalizableResources.Resource.OK, (o, arg) => { })
                ;
           
            return builder.Create();
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            // When the dialog path has already inflated the content, returning null keeps the base
            // class from creating a second view for the same fragment.
            if (DialogView != null)
                return null;

            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnInitialViewSetup()
        {
            OtherItemsDoNotSupportGA.Text = MiviNor.Common.ClientLocalizableResources.Resource.OtherItemsDoNotSupportGA;
            SpreadSheetLayout.Visibility = Android.Views.ViewStates.Gone;
            SpreadSheetLayout.SetBackgroundResource(Resource.Color.a_spreadsheet_background);
            ViewHelper.FixOneDpPadding(SpreadSheetLayout);
        }

        protected override void OnModelLoadedOnUiThread(AvailabilityPresenter.Model model)
        {
            DataContext = model;
            AddTabs();
            // First throws if no tab has IsActive set, so the model must arrive with at least one
            // active tab; if several are active, the first one wins.
            SetActiveTab(DataContext.Tabs.First(t => t.IsActive));
        }

        private void AddTabs()
        {
            var inflater = MainApplication.Instance.Activity.LayoutInflater;

            foreach (var tabInfo in DataContext.Tabs)
            {
                // Buttons are added in the same order as DataContext.Tabs. TabButtonOnClick relies
                // on this to match child index i to tab i.
                var button = (Button)inflater.Inflate(Resource.Layout.button_simple, TabLayout, false);
                button.Text = tabInfo.Header;
                button.SetBackgroundResource(tabInfo.IsActive ? Resource.Color.selector_tile_background__customizable_highlight_pressed : Resource.Color.selector_tile_background__customizable_normal_pressed);
                // Padding is set after the background because assigning a background resource can
                // replace the view's padding with the drawable's padding.
                button.SetPadding(10, 0, 10, 0);
                button.Click += TabButtonOnClick;
                // The tab model is stored on the button's Tag, wrapped so it can be held as a Java
                // object, and is read back on click.
                button.Tag = new ObjectWrapper<AvailabilityTabViewModel>(tabInfo);
                TabLayout.AddView(button);
            }

        }

        private void TabButtonOnClick(object sender, EventArgs e)
        {
            var tabInfo = ((ObjectWrapper<AvailabilityTabViewModel>)((Button)sender).Tag).Value;

            // Clicking the tab that is already active does nothing, so its content is not cleared
            // and rebuilt.
            if (tabInfo.IsActive)
            {
                return;
            }

            var tabDataArray = DataContext.Tabs.ToArray();
            var activeTabIndex = Array.IndexOf(tabDataArray, tabInfo);

            // The loop runs over the buttons and indexes tabDataArray with the same i. It sets
            // IsActive true for the clicked tab and false for every other tab it visits.
            for (var i = 0; i < TabLayout.ChildCount; i++)
            {
                var child = TabLayout.GetChildAt(i);
                child.SetBackgroundResource(activeTabIndex == i ? Resource.Color.selector_tile_background__customizable_highlight_pressed : Resource.Color.selector_tile_background__customizable_normal_pressed);
                child.SetPadding(10, 0, 10, 0);
                tabDataArray[i].IsActive = activeTabIndex == i;
            }

            SetActiveTab(tabInfo);
        }

        private async void SetActiveTab(AvailabilityTabViewModel tab)
        {
            var request = ++_setActiveTabRequest;
            // The previous tab's rows are removed at once, before any await, so they never show
            // beside the new tab's progress panel.
            AvailabilityDialogList.RemoveAllViews();
            // Only a pending load shows the progress panel. A tab whose load has already finished
            // skips the await and renders immediately.
            if (!tab.LoadingTask.IsCompleted)
            {
                LoadingMessage.Text = tab.LoadingMessage;
                AvailabilityDialogTextHeader.Visibility = Android.Views.ViewStates.Gone;
                ProgressBar.Visibility = Android.Views.ViewStates.Visible;
                OtherItemsDoNotSupportGA.Visibility = Android.Views.ViewStates.Gone;
                AvailabilityDialogTextNote.Visibility = Android.Views.ViewStates.Gone;
                await tab.CalculatedModel;
            }

            // Only the latest request, for a tab that is still active, in a dialog that is still
            // showing, may touch the widgets. Stale continuations end here silently.
            if (request == _setActiveTabRequest && tab.IsActive && (Dialog?.IsShowing ?? false))
            {
                var model = tab.CalculatedModel.Result;

                // A null result is handled as an error by SetErrorState instead of filling the
                // widgets.
                if (model == null)
                {
                    SetErrorState();
                    return;
                }

                ProgressBar.Visibility = Android.Views.ViewStates.Gone;
                SpreadSheetLayout.Model = model.SpreadSheet;
                SpreadSheetLayout.Visibility = model.IsSpreadsheetVisible ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
                // The spreadsheet gets a fixed height: the height its content needs plus room for
                // a scroll bar.
                SpreadSheetLayout.LayoutParameters.Height = ViewHelper.GetHeightOfSpreadsheet(SpreadSheetLayout, model.SpreadSheet) + SpreadSheetLayout.ScrollBarSize;
                // The note about items without global availability is driven by the tab's Content,
                // not by the calculated model.
                OtherItemsDoNotSupportGA.Visibility = tab.Content.IsAnyItemCannotCheckGlobalAvailability ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
                AvailabilityDialogTextNote.Visibility = model.HasFooter ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
                AvailabilityDialogTextNote.Text = model.Footer;
                AvailabilityDialogTextHeader.Visibility = model.HasTitle ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
                AvailabilityDialogTextHeader.Text = model.Title;
                var inflater = MainApplication.Instance.Activity.LayoutInflater;
                AvailabilityDialogList.Visibility = model.AreRowsVisible ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
                if (model.AreRowsVisible)
                {
                    foreach (var row in model.Rows)
                    {
                        var view = inflater.Inflate(Resource.Layout.available_row, AvailabilityDialogList, false);
                        view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = row.ItemNumber;
                        view.FindViewById<TextView>(Android.Resource.Id.Text2).Text = row.Text;
                        view.FindViewById<ImageViewEx>(Android.Resource.Id.Icon1).SetUrlDrawable(row.Image, null, false, true);
                        var preferredStar = view.FindViewById<ImageView>(Resource.Id.isPreferred);
                        preferredStar.Visibility = row.IsPreferred ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
                        // Each star captures its own row and view, so tapping it shows that row's
                        // tooltip beside it. The returned task is passed to
                        // TaskHelper.AndDoNothing instead of being awaited.
                        preferredStar.Click += delegate { TaskHelper.AndDoNothing(TooltipHelper.ShowTooltip(row.PreferredTooltip, preferredStar, Android.Views.GravityFlags.Right, 2000)); };

                        AvailabilityDialogList.AddView(view);
                    }
                }
            }
        }

        private void SetErrorState()
        {
            // The list is made visible because the error view is added into it. SetActiveTab
            // cleared the list earlier, so the message is its only content.
            AvailabilityDialogList.Visibility = Android.Views.ViewStates.Visible;
            AvailabilityDialogTextNote.Visibility = Android.Views.ViewStates.Gone;
            ProgressBar.Visibility = Android.Views.ViewStates.Gone;

            var activity = MainApplication.Instance.Activity;
            var parent = AvailabilityDialogList;

            // The message view is chosen by the runtime type of DataContext.ExceptionMessage,
            // checked in this order. Any other value, including null, falls back to a generic
            // unknown-error message.
            if (DataContext.ExceptionMessage is MiviNor.Client.Infrastructure.ViewModels.ExceptionMessageViewModel exceptionViewModel)
            {
                ApplicationHelper.CreateExceptionMessageView(exceptionViewModel, activity.LayoutInflater, parent, true);
            }
            else if (DataContext.ExceptionMessage is MiviNor.Client.Infrastructure.ViewModels.NotificationMessageViewModel notificationViewModel)
            {
                ApplicationHelper.CreateNotificationMessageView(notificationViewModel, activity.LayoutInflater, parent, true);
            }
            else if (DataContext.ExceptionMessage is MiviNor.CommonMobile.NotificationScreenViewModel screenViewModel)
            {
                ApplicationHelper.CreateNotificationScreenView(screenViewModel, activity.LayoutInflater, parent, true);
            }
            else
            {
                ApplicationHelper.CreateExceptionMessageView(new MiviNor.Client.Infrastructure.ViewModels.ExceptionMessageViewModel { Message = MiviNor.Common.ClientLocalizableResources.Resource.UnknownError }, activity.LayoutInflater, parent, true);
            }
        }
        private void OnDestroyViewSpecific()
        {
        }

    }
}
