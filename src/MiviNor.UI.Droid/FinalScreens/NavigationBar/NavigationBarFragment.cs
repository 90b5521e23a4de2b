/*
 * Shows the navigation bar for a screen. Until the model task completes it shows a spinner and
 * both arrow buttons are disabled. After that it shows either a single text line (when the model
 * asks for the new navigation style) or a row of breadcrumb text views separated by "»" glyphs,
 * scrolled to its right end. Once loaded it subscribes to screen-model completion events on the
 * hub, so the single text line follows the model's first item. OnDestroyView drops that
 * subscription and every cached view reference. Back and forward clicks reach the model only after
 * its task has completed.
 */
using System;
using System.Threading.Tasks;
using System.Diagnostics;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using static MiviNor.CommonMobile.EventAggregator;
using MiviNor.CommonMobile.Events;
using MiviNor.CommonMobile.Models;
using MiviNor.UI.Droid.Infrastructure;
using TinyMessenger;
using Color = Android.Graphics.Color;

namespace MiviNor.UI.Droid.FinalScreens.NavigationBar
{
    public class NavigationBarFragment : FragmentModelBase<NavigationBarModel>, View.IOnClickListener
    {
        /// <summary>
        /// Each view field is filled on first access by its property and cleared in OnDestroyView,
        /// so a recreated view is looked up again instead of reusing old widgets.
        /// </summary>
        private LinearLayout _buttonBack;
        private LinearLayout _buttonForward;
        private ProgressBar _progress;
        private TextView _navBarNewUIText;
        private LinearLayout _contentLayout;
        private HorizontalScrollView _horizontalScroll;
        /// <summary>
        /// Set only after the model has loaded; null means there is nothing to unsubscribe.
        /// </summary>
        TinyMessageSubscriptionToken _hubToken;

        /// <summary>
        /// Used by the Android runtime to wrap an existing Java peer; the handle is passed on
        /// unchanged.
        /// </summary>
        public NavigationBarFragment(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        { }

        /// <summary>
        /// The model comes as a task, and the overrides below react to it once it finishes, either
        /// with a model or with an exception message.
        /// </summary>
        public NavigationBarFragment(Task<NavigationBarModel> model)
            : base(model)
        { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment machinery adds the returned view to the
            // container itself.
            return inflater.Inflate(Resource.Layout.NavigationBarNew, container, false);
        }

        /// <summary>
        /// Loading state shown before the model arrives: both arrows are disabled but already wired
        /// to OnClick, the breadcrumb row and the single text are hidden, and the spinner is
        /// visible.
        /// </summary>
        public override void OnInitialViewSetup()
        {
            ButtonHelper.SetViewEnabled(ButtonBack, false);
            ButtonHelper.SetViewEnabled(ButtonForward, false);
            ButtonBack.SetOnClickListener(this);
            ButtonForward.SetOnClickListener(this);
            ContentLayout.Visibility = ViewStates.Gone;
            Progress.Visibility = ViewStates.Visible;
            NavBarNewUIText.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// The lookup goes through View, so these properties only work after OnCreateView has
        /// returned a view.
        /// </summary>
        public LinearLayout ButtonBack
        {
            get { return _buttonBack ?? (_buttonBack = View.FindViewById<LinearLayout>(Resource.Id.layout_nav_bar_back)); }
        }

        public LinearLayout ButtonForward
        {
            get { return _buttonForward ?? (_buttonForward = View.FindViewById<LinearLayout>(Resource.Id.layout_nav_bar_forward)); }
        }

        public ProgressBar Progress
        {
            get { return _progress ?? (_progress = View.FindViewById<ProgressBar>(Resource.Id.nav_bar_progress)); }
        }

        public TextView NavBarNewUIText
        {
            get { return _navBarNewUIText ?? (_navBarNewUIText = View.FindViewById<TextView>(Resource.Id.nav_bar_new_ui_text)); }
        }

        public LinearLayout ContentLayout
        {
            get { return _contentLayout ?? (_contentLayout = View.FindViewById<LinearLayout>(Resource.Id.layout_nav_bar_content)); }
        }

        public HorizontalScrollView HorizontalScroll
        {
            get { return _horizontalScroll ?? (_horizontalScroll = View.FindViewById<HorizontalScrollView>(Resource.Id.nav_bar_new_ui_scroll)); }
        }

        protected override void OnModelLoadedOnUiThread(NavigationBarModel model)
        {
            // The model can arrive after the view has been torn down, and touching the views then
            // would act on widgets that no longer exist.
            if (!IsAlive())
            {
                Debug("OnModelLoadedOnUIThread Is NOT Alive!");
                return;
            }

            // Subscribing only here guarantees that OnNewScreenModel, which reads
            // ModelTask.Result, never runs before that result exists.
            _hubToken = Hub.Subscribe<NewScreenModelCalculationCompleteEvent>(OnNewScreenModel);
            Progress.Visibility = ViewStates.Gone;


            // The two styles exclude each other: with NewUINavigation true only the single text
            // shows, otherwise only the breadcrumb row shows.
            NavBarNewUIText.Visibility = model.NewUINavigation ? ViewStates.Visible : ViewStates.Gone;
            ContentLayout.Visibility = model.NewUINavigation ? ViewStates.Gone : ViewStates.Visible;
            ButtonBack.Visibility = model.ShowBackAndForward ? ViewStates.Visible : ViewStates.Gone;
            ButtonForward.Visibility = model.ShowBackAndForward ? ViewStates.Visible : ViewStates.Gone;

            ButtonHelper.SetViewEnabled(ButtonBack, model.IsBackActive);
            ButtonHelper.SetViewEnabled(ButtonForward, model.IsForwardActive);


            if (model.NewUINavigation)
            {
                // The single-text style shows only the first item's text.
                NavBarNewUIText.Text = model.Items[0].Text;
            }
            else
            {
                // Clears the previous row so that a reload does not append a second set of
                // breadcrumbs.
                ContentLayout.RemoveAllViews();
                // first suppresses the separator before the first item, so items A, B, C render as
                // A » B » C.
                var first = true;
                foreach (var item in model.Items)
                {
                    if (!first)
                    {
                        //Separator
                        using (var sepText = new TextView(Activity))
                        {
                            sepText.SetPadding(2, 2, 2, 0);
                            sepText.Text = "»";
                            sepText.SetTextColor(Color.Rgb(0, 0, 0));
                            using (var sepLp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent)
                            {
                                Gravity = GravityFlags.Center
                            })
                            {

                                sepText.LayoutParameters = sepLp;
                            }
                            ContentLayout.AddView(sepText);
                        }
                    }

                    //Item
                    using (var textView = new TextView(Activity))
                    {
                        textView.SetPadding(5, 2, 5, 0);
                        textView.Text = item.Text;
                        textView.SetTextColor(Color.Rgb(0, 0, 0));

                        if (item.ShouldBeSelected)
                        {
                            textView.SetTypeface(null, TypefaceStyle.Bold);
                        }

                        using (var lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent)
                        {
                            Gravity = GravityFlags.Center
                        })
                        {
                            textView.LayoutParameters = lp;
                        }

                        // The handler captures a per-item copy and checks Enabled at click time,
                        // so a disabled item ignores taps even though its view still takes clicks.
                        var itemCopy = item;
                        textView.Click += (s, args) =>
                            {
                                if (itemCopy.Enabled)
                                {
                                    itemCopy.Click();
                                }
                            };
                        ContentLayout.AddView(textView);
                    }
                    first = false;
                }

                // Posted so the scroll runs after the row has been laid out with its new children;
                // scrolling right keeps the last item in view. The alive check is repeated because
                // the fragment may be gone by the time the post runs.
                HorizontalScroll.Post(() =>
                {
                    if (!IsAlive())
                    {
                        Debug("OnModelLoadedOnUIThread->Post Is NOT Alive!");
                        return;
                    }
                    HorizontalScroll.FullScroll(FocusSearchDirection.Right);
                });

                ContentLayout.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Runs on whatever thread the hub publishes on. Only a text that differs from the current
        /// label is posted to the view, where liveness is checked again. With a null result, a null
        /// list or an empty list, the null-conditional comparison is false and nothing happens.
        /// </summary>
        private void OnNewScreenModel(NewScreenModelCalculationCompleteEvent e)
        {
            if (ModelTask.Result?.Items?.Count > 0)
            {
                string text;
                if ((text = ModelTask.Result.Items[0].Text) != NavBarNewUIText.Text)
                {
                    NavBarNewUIText.Post(() =>
                    {
                        if (IsAlive())
                        {
                            NavBarNewUIText.Text = text;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// On a failed load the bar stays empty: the spinner is hidden and both arrows are
        /// disabled. Setting the out flag to false tells the caller not to run
        /// OnModelLoadedOnUiThread afterwards.
        /// </summary>
        protected override void OnExceptionMessage(object exceptionMessage, out bool callOnModelLoadedOnUiThreadAfterwards)
        {
            callOnModelLoadedOnUiThreadAfterwards = false;
            ButtonBack.Enabled = false;
            ButtonForward.Enabled = false;
            Progress.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Clearing the cached views forces fresh lookups if a view is created again. Unsubscribing
        /// keeps later hub events away from views that no longer exist.
        /// </summary>
        public override void OnDestroyView()
        {
            _buttonBack = null;
            _buttonForward = null;
            _progress = null;
            _contentLayout = null;
            _navBarNewUIText = null;
            _horizontalScroll = null;

            if (_hubToken != null)
            {
                Hub.Unsubscribe<NewScreenModelCalculationCompleteEvent>(_hubToken);
            }
            base.OnDestroyView();
        }

        /// <summary>
        /// Both arrows share this listener and are told apart by their layout id. A click that
        /// comes before the model task completes is ignored rather than blocking on Result.
        /// </summary>
        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.layout_nav_bar_back:
                    if (ModelTask.IsCompleted)
                    {
                        ModelTask.Result.BackPressed();
                    }
                    break;
                case Resource.Id.layout_nav_bar_forward:
                    if (ModelTask.IsCompleted)
                    {
                        ModelTask.Result.ForwardPressed();
                    }
                    break;
            }
        }
    }
}
