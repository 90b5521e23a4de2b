using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Presenters.About;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;

namespace MiviNor.UI.Droid.FinalScreens.ApplicationFrame
{
    [Preserve(AllMembers = true)]
    internal class AboutDialogFragment : FragmentModelBase<AboutDialogPresenter.Model>
    {
        /// <summary>
        /// Backing fields for the lazy view properties below; each stays null until its property is
        /// first read, and all are reset to null in OnDestroyView.
        /// </summary>
        private TextView _aboutAppVersion;
        private TextView _reviewPolicies;
        private TextView _aboutMayContainComponents;
        private TextViewFixingLinks _aboutComponentList;
        private TextView _aboutForSupport;
        private TextView _aboutContactEmail;
        private TextView _aboutForLiveChat;
        private TextView _aboutLiveChatUrl;
        private Button _aboutOkButton;
        private TextView _aboutCopyrightWarning;
        /// <summary>
        /// Set while a disclaimer request is starting, so that repeated taps within 500 ms are
        /// ignored; a delayed continuation clears it.
        /// </summary>
        private bool _clickLock;

        /// <summary>
        /// Each property returns the cached view, or finds it in the fragment's view on first use
        /// and caches it; after OnDestroyView has cleared the field, the next read queries the
        /// current view again.
        /// </summary>
        public TextView AboutAppVersion => _aboutAppVersion ?? (_aboutAppVersion = this.FindViewById<TextView>(Resource.Id.aboutAppVersion));

        public TextView ReviewPolicies => _reviewPolicies ?? (_reviewPolicies = this.FindViewById<TextView>(Resource.Id.reviewPolicies));

        public TextView AboutMayContainComponents => _aboutMayContainComponents ?? (_aboutMayContainComponents = this.FindViewById<TextView>(Resource.Id.aboutMayContainComponents));

        public TextViewFixingLinks AboutComponentList => _aboutComponentList ?? (_aboutComponentList = this.FindViewById<TextViewFixingLinks>(Resource.Id.aboutComponentList));

        public TextView AboutForSupport => _aboutForSupport ?? (_aboutForSupport = this.FindViewById<TextView>(Resource.Id.aboutForSupport));

        public TextView AboutContactEmail => _aboutContactEmail ?? (_aboutContactEmail = this.FindViewById<TextView>(Resource.Id.aboutContactEmail));

        public TextView AboutForLiveChat => _aboutForLiveChat ?? (_aboutForLiveChat = this.FindViewById<TextView>(Resource.Id.aboutForLiveChat));

        public TextView AboutLiveChatUrl => _aboutLiveChatUrl ?? (_aboutLiveChatUrl = this.FindViewById<TextView>(Resource.Id.aboutLiveChatUrl));

        public Button AboutOkButton => _aboutOkButton ?? (_aboutOkButton = this.FindViewById<Button>(Resource.Id.aboutOkButton));

        public TextView AboutCopyrightWarning => _aboutCopyrightWarning ?? (_aboutCopyrightWarning = this.FindViewById<TextView>(Resource.Id.aboutCopyrightWarning));

        public override void OnDestroyView()
        {
            // Fragment-specific cleanup runs first, then the cached views are dropped so they do
            // not outlive the destroyed view hierarchy, and the base teardown runs last.
            OnDestroyViewSpecific();
            _aboutAppVersion = null;
            _reviewPolicies = null;
            _aboutMayContainComponents = null;
            _aboutComponentList = null;
            _aboutForSupport = null;
            _aboutContactEmail = null;
            _aboutForLiveChat = null;
            _aboutLiveChatUrl = null;
            _aboutOkButton = null;
            _aboutCopyrightWarning = null;
            base.OnDestroyView();
        }

        public AboutDialogFragment(Task<AboutDialogPresenter.Model> model)
            : base(model)
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment framework attaches the returned view to
            // the container itself.
            return inflater.Inflate(Resource.Layout.about_window, container, false);
        }

        /// <summary>
        /// Nothing is prepared before the model loads; all texts are set in
        /// OnModelLoadedOnUiThread.
        /// </summary>
        public override void OnInitialViewSetup()
        {
        }

        public override void OnResume()
        {
            base.OnResume();

            // Dialog is only used when the fragment is shown as a dialog, so the window is resized
            // only then: a fixed 580 dp converted to pixels, with the height wrapping the content.
            if (ShowsDialog)
            {
                Dialog.Window.SetLayout(580f.DpToPx(), ViewGroup.LayoutParams.WrapContent); // Fixed width, height equal to wrap_content
            }
        }

        protected override void OnModelLoadedOnUiThread(AboutDialogPresenter.Model model)
        {
            // Title, email and live-chat values come from the nested DalViewModel, while the fixed
            // labels come from the localizable resource strings.
            Dialog.SetTitle(model.DalViewModel.Title);

            AboutAppVersion.Text = model.CopyrightText;
            // Policies and the component list go through SetTextWithClickableHyperLinks so that
            // links in their text can be tapped rather than shown as plain text.
            ReviewPolicies.SetTextWithClickableHyperLinks(model.ReviewPolicies);
            AboutMayContainComponents.Text = MiviNor.Common.ClientLocalizableResources.Resource.AboutMessage;
            AboutComponentList.SetTextWithClickableHyperLinks(model.DalViewModel.SoftwareComponents);
            AboutForSupport.Text = MiviNor.Common.ClientLocalizableResources.Resource.SupportMessage;
            AboutContactEmail.Text = model.DalViewModel.SupportEmail;

            AboutOkButton.Text = MiviNor.Common.ClientLocalizableResources.Resource.OK;
            // The OK handler is attached only here, so the button does nothing until the model has
            // loaded.
            AboutOkButton.Click += (sender, args) => Dismiss();

            AboutCopyrightWarning.Text = MiviNor.Common.ClientLocalizableResources.Resource.AboutWarning;

            // Live-chat views are only ever made visible here, so when the flag is false they keep
            // whatever visibility the layout gives them.
            if (model.DalViewModel.IsLiveChatAvailable)
            {
                AboutForLiveChat.Visibility = ViewStates.Visible;
                AboutForLiveChat.Text = model.DalViewModel.LiveChatText;
                AboutLiveChatUrl.Visibility = ViewStates.Visible;
                AboutLiveChatUrl.Text = model.DalViewModel.LiveChatUrl;
            }
        }

        /// <summary>
        /// Asks the workflow aggregator resolved from the container to show the disclaimer, using
        /// _clickLock so that at most one request starts per 500 ms; the lock is cleared in a
        /// continuation of the delay task.
        /// </summary>
        private void ShowLicenseClicked(object sender, System.EventArgs e)
        {
            if (!_clickLock)
            {
                _clickLock = true;
                Bootstrapper.Container.Resolve<WorkflowAggregatorAndroid>().ShowDisclaimer(false);
                Task.Delay(500).ContinueWith(t=>
                {
                    _clickLock = false;
                });
            }
        }

        /// <summary>
        /// Hook for view-specific cleanup, called before the cached views are released; it is
        /// currently empty.
        /// </summary>
        private void OnDestroyViewSpecific()
        { }
    }
}
