/*
 * Shows a web page from a view model inside an alert dialog titled with the model's window title.
 * OnCreateDialog inflates the bound webbrowserdialog layout into DialogView, and OnCreateView then
 * returns null so the fragment adds no second view. When the model arrives on the UI thread, the
 * layout's WebView gets a default client, JavaScript and the model's URL. The window is sized to
 * 700 dp wide with content height on each resume while shown as a dialog.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using MiviNor.Client.Infrastructure.View_Models.Generic;
using MiviNor.UI.Droid.Infrastructure;
using System.Threading.Tasks;

namespace MiviNor.UI.Droid.FinalScreens
{
    public class WebBrowserFragment : FragmentModelBase<WebBrowserViewModel>
    {
        private string _dialogTitle;

        public WebBrowserFragment(WebBrowserViewModel model) : base(Task.FromResult(model))
        {
            // Captured here because OnCreateDialog builds the dialog title from this field.
            _dialogTitle = model.WindowTitle;
        }

        public override void OnInitialViewSetup()
        {
        }

        protected override void OnModelLoadedOnUiThread(WebBrowserViewModel model)
        {
            DataContext = model;

            // Null if the layout has no WebView with this id, in which case nothing is loaded.
            var browser = DialogView.FindViewById<WebView>(Resource.Id.WebView);

            if (browser != null)
            {
                // A plain WebViewClient keeps link navigation inside this WebView instead of
                // handing URLs to an external browser.
                browser.SetWebViewClient(new WebViewClient());
                browser.Settings.JavaScriptEnabled = true;

                browser.LoadUrl(model.Url);
            }
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new AlertDialog.Builder(Activity);
            // Sets up the binding context that BindingInflate below reads.
            InitBindingContext(Activity.LayoutInflater);

            // No parent is passed, so layout parameters are set by hand on the next line.
            DialogView = AndroidBindingContext.BindingInflate(Resource.Layout.webbrowserdialog, null);
            DialogView.LayoutParameters = DialogLayoutParams;

            builder.SetView(DialogView)
                .SetTitle(_dialogTitle);

            return builder.Create();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Once the dialog already holds the content view, returning null keeps the base class
            // from creating and attaching a view of its own.
            if (DialogView != null)
            {
                //See https://bugzilla.xamarin.com/show_bug.cgi?id=24415#c20
                return null;
            }

            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnResume()
        {
            base.OnResume();

            // Dialog exists only when the fragment is shown as a dialog; the window is given its
            // size after it has been shown.
            if (ShowsDialog)
            {
                Dialog.Window.SetLayout(DialogLayoutParams.Width, DialogLayoutParams.Height);
            }
        }

        //--------------- Dialog sizing ---------------

        FrameLayout.LayoutParams DialogLayoutParams
        {
            get
            {
                // Each read builds a new instance: 700 dp in pixels for the width, content height,
                // centred.
                return new FrameLayout.LayoutParams(ViewHelper.DpToPx(700), ViewGroup.LayoutParams.WrapContent)
                {
                    Gravity = GravityFlags.Center,
                };
            }
        }
    }
}
