/*
 * Shows license agreement pages from the app's assets in a web view, with previous, next and OK
 * buttons and an agreement checkbox, either embedded in a layout or as a dialog. Property-change
 * events from the view model update the matching buttons, or reload the page when the current
 * license file name changes; UpdateUiState applies the whole state at once after the activity is
 * created. Button clicks and checkbox changes are passed back to the view model. Asset HTML is
 * read on a worker thread, encoded and loaded into the web view. A custom web client hides the
 * progress bar when a page finishes and sends http links to an external viewer.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Java.Net;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Presenters.UserLogin;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using Microsoft.AppCenter.Crashes;
using Exception = System.Exception;

namespace MiviNor.UI.Droid.FinalScreens.UserAgreement
{
    internal class LicenseFragment : FragmentBase
    {
        private readonly UserAgreementViewModel _viewModel;
        /// <summary>
        /// Asset name of the page last loaded, kept so that a notification carrying the same name
        /// does not reload the page.
        /// </summary>
        private string _currentLicenseUrl;
        /// <summary>
        /// The view fields are filled by the properties at the end of the class and cleared in
        /// OnDestroyView.
        /// </summary>
        private WebView _webView;
        private ProgressBar _progressBar;
        private CheckBox _checkBox;
        private Button _previousButton;
        private Button _nextButton;
        private Button _okButton;
        
        /// <summary>
        /// Subscribes before any view exists; the handler's IsAlive check covers changes that
        /// arrive while there is no view.
        /// </summary>
        public LicenseFragment(UserAgreementViewModel viewModel)
        {
            _viewModel = viewModel;

            _viewModel.PropertyChanged += ViewModelOnPropertyChanged;
        }

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs ea)
        {
            if (!IsAlive())
            {
                return;
            }

            // For example, a change from first.html to second.html reloads the page, while a later
            // notification that still carries second.html does nothing.
            if (ea.PropertyName == nameof(_viewModel.CurrentLicenseUrl))
            {
                if (_viewModel.CurrentLicenseUrl != _currentLicenseUrl)
                {
                    _currentLicenseUrl = _viewModel.CurrentLicenseUrl;

                    LoadLicenseAgreement(WebView, _currentLicenseUrl);
                }
            }

            if (ea.PropertyName == nameof(_viewModel.IsNextEnabled))
            {
                NextButton.Enabled = _viewModel.IsNextEnabled;
            }

            if (ea.PropertyName == nameof(_viewModel.IsPreviousEnabled))
            {
                PreviousButton.Enabled = _viewModel.IsPreviousEnabled;
            }

            if (ea.PropertyName == nameof(_viewModel.IsNextVisible))
            {
                NextButton.Visibility = _viewModel.IsNextVisible ? ViewStates.Visible : ViewStates.Gone;
            }

            if (ea.PropertyName == nameof(_viewModel.IsPreviousVisible))
            {
                PreviousButton.Visibility = _viewModel.IsPreviousVisible ? ViewStates.Visible : ViewStates.Gone;
            }

            if (ea.PropertyName == nameof(_viewModel.IsOkEnabled))
            {
                OkButton.Enabled = _viewModel.IsOkEnabled;
            }
        }

        /// <summary>
        /// Updates all UI elements from the view model
        /// </summary>
        private void UpdateUiState()
        {
            // Unlike the change handler, this also sets the checkbox state and visibility, and it
            // reloads the page even when the name has not changed.
            if (!IsAlive())
            {
                return;
            }

            _currentLicenseUrl = _viewModel.CurrentLicenseUrl;
            LoadLicenseAgreement(WebView, _currentLicenseUrl);
            NextButton.Enabled = _viewModel.IsNextEnabled;
            PreviousButton.Enabled = _viewModel.IsPreviousEnabled;
            NextButton.Visibility = _viewModel.IsNextVisible ? ViewStates.Visible : ViewStates.Gone;
            PreviousButton.Visibility = _viewModel.IsPreviousVisible ? ViewStates.Visible : ViewStates.Gone;
            OkButton.Enabled = _viewModel.IsOkEnabled;
            CheckBox.Checked = _viewModel.IsAgreementSigned;
            CheckBox.Visibility = _viewModel.IsAgreementSignedVisible ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Web client that treats the view it is given as a loading indicator and keeps web links
        /// out of the embedded view.
        /// </summary>
        private class LicenseWebViewClient :  WebViewClient
        {
            private readonly View _viewToHide;

            public LicenseWebViewClient(View viewToHide)
            {
                _viewToHide = viewToHide;
            }

            public override void OnPageFinished(WebView view, string url)
            {
                // Invisible rather than Gone, so the progress bar keeps its space in the layout.
                _viewToHide.Visibility = ViewStates.Invisible;

                base.OnPageFinished(view, url);
            }

            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                // Any url that starts with http, https included, opens through an ACTION_VIEW
                // intent, and returning true stops the web view from loading it. Other schemes
                // load in place.
                if (url.StartsWith("http"))
                {
                    _viewToHide.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Runs on the UI thread up to the await, reads the asset on a worker thread, then resumes
        /// on the captured context to load the result.
        /// </summary>
        private async void LoadLicenseAgreement(WebView webView, string filename)
        {
            ProgressBar.Visibility = ViewStates.Visible;

            // An empty or whitespace name clears the page instead of opening an asset.
            if (string.IsNullOrWhiteSpace(filename))
            {
                webView.LoadData("", "text/html; charset=utf-8", null);
                return;
            }

            // The stream stays open across the await because the using block ends only after the
            // encoded text has come back.
            using (var stream = Resources.Assets.Open(filename))
            {
                var linkContent = await Task.Factory.StartNew(() =>
                {
                    using (TextReader textReader = new StreamReader(stream))
                    {
                        // LoadData takes percent-encoded data. URLEncoder writes spaces as +,
                        // which would be read literally, so each + becomes %20. Literal plus signs
                        // were already encoded as %2B and are not affected.
                        return URLEncoder.Encode(textReader.ReadToEnd(), "utf-8").Replace("+", "%20");
                    }
                });
                webView.LoadData(linkContent, "text/html; charset=utf-8", null);
            }
        }

        /// <summary>
        /// Controls are wired here, when a view exists in either mode, and are then synced with
        /// UpdateUiState.
        /// </summary>
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            CheckBox.Text = MiviNor.Common.ClientLocalizableResources.Resource.IHaveReadAndAgreeToTheseTermsAndCondition;
            // Writes each change back to the view model, including the change UpdateUiState causes
            // when it sets Checked.
            CheckBox.CheckedChange += (sender, args) => _viewModel.IsAgreementSigned = CheckBox.Checked;

            OkButton.Text = MiviNor.Common.ClientLocalizableResources.Resource.OK;
            OkButton.Click += (sender, args) =>
                {
                    _viewModel.Ok();

                    // Embedded in the splash screen the fragment is removed with it; shown as a
                    // dialog (also at start, once the main screen is up) it is dismissed here.
                    if (ShowsDialog)
                    {
                        Dialog.Dismiss();
                    }
                };
            OkButton.Enabled = _viewModel.IsOkEnabled;

            PreviousButton.Text = MiviNor.Common.ClientLocalizableResources.Resource.Previous;
            NextButton.Text = MiviNor.Common.ClientLocalizableResources.Resource.Next;

            PreviousButton.Click += (s, a) => _viewModel.PreviousPressed();
            NextButton.Click += (s, a) => _viewModel.NextPressed();

            // The progress bar is the view the client hides once a page finishes.
            WebView.SetWebViewClient(new LicenseWebViewClient(ProgressBar));
            UpdateUiState();
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Dialog mode: the layout gets a minimum height of three quarters of the display
            // height, so a 1280-pixel display gives 960. Setting DialogView makes OnCreateView
            // return null, so the layout is not created twice.
            var layout = MainActivity.Instance.LayoutInflater.Inflate(Resource.Layout.fragment_license, null);
            layout.SetMinimumHeight((int)(Activity.WindowManager.DefaultDisplay.Height * 0.75));
            DialogView = layout;

            return new AlertDialog.Builder(Activity)
               .SetTitle(_viewModel.Title)
               .SetView(layout)
               .Create();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (DialogView != null)
            {
                return null;
            }

            // Embedded mode inflates with a light theme without an action bar. The rounded white
            // background is added only when the agreement checkbox is meant to be visible.
            var context = new ContextThemeWrapper(Activity, Android.Resource.Style.ThemeHoloLightNoActionBar);
            inflater = inflater.CloneInContext(context);
            var layout = inflater.Inflate(Resource.Layout.fragment_license, container, false);

            

            if (_viewModel.IsAgreementSignedVisible)
            {
                layout.SetBackgroundResource(Resource.Drawable.dialog_cornerwhite_background);
            }

            return layout;
        }

        private void OnDestroyViewSpecific()
        {
            // Stops view-model changes from reaching this fragment after its views are gone.
            _viewModel.PropertyChanged -= ViewModelOnPropertyChanged;
        }
        
        /// <summary>
        /// Each property finds its view on first use and keeps it until OnDestroyView clears it.
        /// </summary>
        public WebView WebView => _webView ?? (_webView = this.FindViewById<WebView>(Resource.Id.licenseView));

        public ProgressBar ProgressBar => _progressBar ?? (_progressBar = this.FindViewById<ProgressBar>(Resource.Id.progressBar));

        public CheckBox CheckBox => _checkBox ?? (_checkBox = this.FindViewById<CheckBox>(Resource.Id.checkBox));

        public Button PreviousButton => _previousButton ?? (_previousButton = this.FindViewById<Button>(Resource.Id.previousButton));

        public Button NextButton => _nextButton ?? (_nextButton = this.FindViewById<Button>(Resource.Id.nextButton));

        public Button OkButton => _okButton ?? (_okButton = this.FindViewById<Button>(Resource.Id.okButton));
        
        public override void OnDestroyView()
        {
            // The view model handler is removed first, then the cached views are cleared, so a new
            // view gets fresh lookups.
            OnDestroyViewSpecific();

            _webView = null;
            _progressBar = null;
            _checkBox = null;
            _previousButton = null;
            _nextButton = null;
            _okButton = null;

            base.OnDestroyView();
        }
    }
}
