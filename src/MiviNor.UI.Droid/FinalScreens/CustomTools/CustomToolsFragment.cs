/*
 * Hosts a WebView in a dialog so that CustomToolsWindow logic can drive a web page. Its navigation
 * is sent to the WebView, finished page loads are reported back to it, and hidden input fields are
 * read back through injected JavaScript. A single CustomToolsWindowOverride is shared by the
 * WebView client and the JavaScript bridge. Both JavascriptInterface.Return and
 * Callback.OnReceiveValue complete its JavascriptTcs, which GetHtmlElements awaits.
 * OnInitialViewSetup must create _desktopLayer before OnModelLoadedOnUiThread starts the window
 * with the model. The dialog hides when the model's close task completes, and OnDetach completes
 * that task itself.
 */
using System;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net.Http;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using static MiviNor.CommonMobile.Logger;
using MiviNor.CommonMobile.Presenters;
using MiviNor.UI.Droid.Infrastructure.NonFragments;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.BindingContext;
using MiviNor.Client.Infrastructure.View_Models.Search;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.UI.Droid.Infrastructure.Bindings;
using MiviNor.UI.Shared;
using Environment = System.Environment;

namespace MiviNor.UI.Droid.FinalScreens.CustomTools
{
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once ClassWithVirtualMembersNeverInherited.Global
    internal class CustomToolsFragment : ModelDialogNonFragment<CustomToolsViewModel>
    {
        #region View
        /// <summary>
        /// Each view property finds its view on first access and caches it; OnDestroyView clears
        /// the caches so that later access finds the view in the current layout.
        /// </summary>
        private ScrollView _scrollFrame;
        public ScrollView ScrollFrame => _scrollFrame ?? (_scrollFrame = FindViewById<ScrollView>(Resource.Id.ScrollFrame));

        private WebView _webView;
        public WebView WebView => _webView ?? (_webView = FindViewById<WebView>(Resource.Id.WebView));

        private TextView _error;
        public TextView Error => _error ?? (_error = FindViewById<TextView>(Resource.Id.Error));

        private FrameLayout _progressBar;
        public FrameLayout ProgressBar => _progressBar ?? (_progressBar = FindViewById<FrameLayout>(Resource.Id.ProgressBar));

        private TextView _loadingMessage;
        public TextView LoadingMessage => _loadingMessage ?? (_loadingMessage = FindViewById<TextView>(Resource.Id.LoadingMessage));

        /// <summary>
        /// Receives the EvaluateJavascript result on API 19 and above. The value comes back as a
        /// JSON string literal, so the surrounding quotes are trimmed and escapes such as \n are
        /// undone before the text is split into lines.
        /// </summary>
        public class Callback : Java.Lang.Object, IValueCallback
        {
            private readonly CustomToolsWindowOverride _callback;

            public Callback(CustomToolsWindowOverride callback)
            {
                _callback = callback;
            }

            public void OnReceiveValue(Java.Lang.Object value)
            {
                var returnedValue = (string)value;
                returnedValue = returnedValue.Trim('"');
                returnedValue = Regex.Unescape(returnedValue);
                // Only the first 200 characters are logged, because the joined outerHTML can be
                // long.
                Log.Debug("CustomTools JavascriptInterface Received value: {0}", returnedValue.Length > 200 ? returnedValue.Substring(0, 200) : returnedValue);
                // TrySetResult ignores a second completion instead of throwing. Empty entries are
                // dropped, so a page with no hidden inputs yields an empty array.
                _callback.JavascriptTcs.TrySetResult(returnedValue.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        /// <summary>
        /// Bridge object registered as "Android" below API 19, where the injected script passes its
        /// result to Android.Return(str). The IntPtr constructor lets the runtime wrap an existing
        /// Java instance, and in that case _callback is not set.
        /// </summary>
        public class JavascriptInterface : Java.Lang.Object
        {
            private readonly CustomToolsWindowOverride _callback;
            public JavascriptInterface(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
            { }

            public JavascriptInterface(CustomToolsWindowOverride callback)
            {
                _callback = callback;
            }

            /// <summary>
            /// The exported name "Return" must match the Android.Return call in the injected
            /// script.
            /// </summary>
            [JavascriptInterface]
            [Java.Interop.Export("Return")]
            public void Return(string inputs)
            {
                Log.Debug("CustomTools JavascriptInterface Got callback: {0}", inputs.Length > 200 ? inputs.Substring(0, 200) : inputs);
                _callback.JavascriptTcs.TrySetResult(inputs.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        public class CustomToolsWindowOverride : CustomToolsWindow
        {
            private readonly CustomToolsFragment _parent;
            /// <summary>
            /// Replaced on each GetHtmlElements call, and whichever bridge path answers completes
            /// the current instance.
            /// </summary>
            internal TaskCompletionSource<string[]> JavascriptTcs;
            public CustomToolsWindowOverride(CustomToolsFragment parent)
            {
                _parent = parent;
            }

            protected override void CurrentBrowserNavigate(string urlString, string targetFrameName = null,
                byte[] postData = null, string additinalHeaders = null)
            {
                Log.Debug("CustomTools WindowOverride Navigating to {0}", urlString);
                _parent.WebView.PostUrl(urlString, postData);
            }

            protected override void CurrentBrowserHideAndDispose()
            {
                Log.Debug("CustomTools WindowOverride Stopping");
                // The work is posted to the WebView's thread because this override can be called
                // from elsewhere. The client is removed first, so stopping the load no longer
                // reaches MyWebViewClient or triggers OnPageLoaded.
                _parent.WebView.Post(() =>
                {
                    Log.Debug("CustomTools WindowOverride Stopping, UI");
                    _parent.WebView.SetWebViewClient(null);
                    _parent.WebView.StopLoading();
                    _parent.WebView.Visibility = ViewStates.Gone;
                });
            }

            protected override async Task<IEnumerable<string>> GetHtmlElements()
            {
                Log.Debug("CustomTools WindowOverride Injecting Javascript");
                // The source is created before the script is posted, so the answer cannot arrive
                // before there is a source to complete.
                JavascriptTcs = new TaskCompletionSource<string[]>();
                // The script concatenates the outerHTML of every input whose type attribute is
                // 'hidden', one per line. The function is left unclosed so that each branch below
                // appends its own way of returning str.
                var javascript = "(function(){\r\nvar str='';var inputs=document.getElementsByTagName('input');\r\nfor(i=0;i<inputs.length;i++)\r\n if(inputs.item(i).getAttribute('type')=='hidden')\r\n  str+=inputs.item(i).outerHTML+'\\n';";

                _parent.WebView.Post(() =>
                {
                    Log.Debug("CustomTools WindowOverride Injecting Javascript on UI");
                    // EvaluateJavascript does not exist below API 19. There the script runs as a
                    // javascript: URL and hands str to the bridge; otherwise the function returns
                    // str to a Callback.
                    if ((int)Build.VERSION.SdkInt < 19)//Android 4.3
                        _parent.WebView.LoadUrl("javascript:" + javascript + "Android.Return(str);})()");
                    else
                        _parent.WebView.EvaluateJavascript(javascript + "return str;})()", new Callback(this));
                });
                // Completes only when one of the two bridge paths reports a result.
                return await JavascriptTcs.Task;
            }
        }

        /// <summary>
        /// Reports a page as loaded only once redirects have settled, and treats the dummy
        /// localhost URL as the signal to call InterceptAndSendForm.
        /// </summary>
        public class MyWebViewClient : WebViewClient
        {
            private readonly CustomToolsWindowOverride _callback;
            private readonly CustomToolsFragment _customToolsFragment;
            public MyWebViewClient(CustomToolsWindowOverride callback, CustomToolsFragment customToolsFragment)
            {
                _callback = callback;
                _customToolsFragment = customToolsFragment;
            }

            /// <summary>
            /// _loadingFinished is cleared while a page loads. _wasRedirected marks a URL override
            /// that arrived before the previous load finished.
            /// </summary>
            bool _loadingFinished;
            bool _wasRedirected;

            /// <summary>
            /// Older WebViews call this string overload. On a match the request thread pauses 500
            /// ms after InterceptAndSendForm, and then the request proceeds normally.
            /// </summary>
            public override WebResourceResponse ShouldInterceptRequest(WebView view, string url)
            {
                //Hack for Android < 5.0
                if ((int)Build.VERSION.SdkInt < 21 && url == "http://localhost:53905/MiviNorDummy")
                {
                    _callback.InterceptAndSendForm();
                    System.Threading.Thread.Sleep(500);
                }
                return base.ShouldInterceptRequest(view, url);
            }

            /// <summary>
            /// Newer WebViews call this overload for every request, so no version check is needed
            /// here.
            /// </summary>
            public override WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request)
            {
                //Hack for Android > 5.0
                if (request.Url.ToString() == "http://localhost:53905/MiviNorDummy")
                {
                    _callback.InterceptAndSendForm();
                    System.Threading.Thread.Sleep(500);
                }
                return base.ShouldInterceptRequest(view, request);
            }

            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                // A new URL arriving while a load is still unfinished counts as a redirect.
                if (!_loadingFinished)
                    _wasRedirected = true;

                _loadingFinished = false;
                return base.ShouldOverrideUrlLoading(view, url);
            }

            public override void OnPageStarted(WebView view, string url, Bitmap favicon)
            {
                _loadingFinished = false;
                base.OnPageStarted(view, url, favicon);
            }

            public override void OnPageFinished(WebView view, string url)
            {
                // Example: page A starts and redirects to B, so the flag is set; A's finish takes
                // the else branch and only clears the flag; B's finish then sets _loadingFinished
                // and calls OnPageLoaded once.
                if (!_wasRedirected) _loadingFinished = true;

                if (_loadingFinished && !_wasRedirected)
                {
                    Log.Debug("CustomTools WebViewClient Finished loading {0}", url);
                    _callback.OnPageLoaded();
                }
                else
                {
                    _wasRedirected = false;
                }

                base.OnPageFinished(view, url);
            }

            public override void OnReceivedSslError(WebView view, SslErrorHandler handler, SslError error)
            {
                if (!new CustomToolsViewModel(null).IsUsingProductionServer())
                {
                    // bypass it
                    var cert = error.Certificate;

                    if (cert.IssuedBy.CName == "devserver.example" && cert.IssuedTo.CName == "devserver.example")
                        handler.Proceed(); //Bypass SSL Certificate Error
                    else
                        handler.Cancel();
                }
                else
                    base.OnReceivedSslError(view, handler, error);
            }
        }
        #endregion

        private void OnDestroyViewSpecific()
        {
        }

        /// <summary>
        /// Cached view references are dropped so the destroyed views are not held, and the next
        /// access looks them up again.
        /// </summary>
        public override void OnDestroyView()
        {
            OnDestroyViewSpecific();
            _scrollFrame = null;
            _webView = null;
            _error = null;
            _progressBar = null;
            _loadingMessage = null;
            base.OnDestroyView();
        }
        public CustomToolsFragment(MainActivity activity, Task<CustomToolsViewModel> model, ModelBase parentModel = null) : base(activity, model, parentModel)
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container)
        {
            InitBindingContext(inflater, container.Context);
            // container must not be null, because its Context initialises the binding context.
            return AndroidBindingContext.BindingInflate(Resource.Layout.CustomToolsFragment, container, false);
        }

        protected override FrameLayout.LayoutParams DialogLayoutParams => LargeDialogLayoutParams;

        public override void OnInitialViewSetup()
        {
            SetDialogTitle(Common.ClientLocalizableResources.Resource.ConfigureCustomTool);
            // This single window object is passed to both the WebView client and the bridge, so
            // every callback completes the same JavascriptTcs.
            _desktopLayer = new CustomToolsWindowOverride(this);
            WebView.SetWebViewClient(new MyWebViewClient(_desktopLayer, this));
            // JavaScript must be enabled for the hidden-input script in GetHtmlElements to run.
            WebView.Settings.JavaScriptEnabled = true;
            WebView.Settings.BuiltInZoomControls = true; //Pinch zoom
            WebView.Settings.DisplayZoomControls = false;
            if ((int)Build.VERSION.SdkInt >= 21)
                WebView.Settings.MixedContentMode = MixedContentHandling.AlwaysAllow;
            // The bridge is only needed below API 19, matching the javascript: URL path in
            // GetHtmlElements.
            if ((int)Build.VERSION.SdkInt < 19)//Android 4.3
                WebView.AddJavascriptInterface(new JavascriptInterface(_desktopLayer), "Android");
        }

        CustomToolsWindowOverride _desktopLayer;

        protected override void OnAttach()
        {
            base.OnAttach();
            MainActivity.Instance.KeyboardStateChanged += ActivityKeyboardStateChanged;
        }

        protected override void OnModelLoadedOnUiThread(CustomToolsViewModel model)
        {
            _desktopLayer.OnWindowStarted(model);
            // The continuation moves to the UI thread and hides the dialog only if the fragment is
            // still alive, attached and not UI-locked.
            model.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(t =>
            {
                MainActivity.Instance.RunOnUiThread(() =>
                {
                    if (IsAlive() && IsAttached && !IsUILocked)
                        Hide();
                });
            });
            DataContext = model;

            // The wait message is set before binding, so the loading label shows it as soon as the
            // bindings apply.
            model.WaitMessage = Common.ClientLocalizableResources.Resource.LoadingData;

            var set = this.CreateBindingSet<CustomToolsFragment, CustomToolsViewModel>();
            set.Bind(ProgressBar).For("Visible").To(m => m.IsBusy);
            set.Bind(LoadingMessage).To(m => m.WaitMessage);
            set.Bind(Error).To(m => m.ErrorMessage);
            // Error text and visibility share one source; VisibleIfNotEmpty hides the view while
            // ErrorMessage is empty.
            set.Bind(Error).For(v => v.Visibility).To(m => m.ErrorMessage).WithConversion("VisibleIfNotEmpty");
            set.Apply();
        }

        /// <summary>
        /// When the keyboard appears or the activity pans, the dialog gets top-aligned layout
        /// params that fit the space above the keyboard. When both values are zero, the saved
        /// original params are restored.
        /// </summary>
        private void ActivityKeyboardStateChanged(object sender, MainActivity.KeyboardStateEventArgs e)
        {
            if (DialogDecorView.LayoutParameters is FrameLayout.LayoutParams)
            {
                // A negative height is a MATCH_PARENT or WRAP_CONTENT constant; it is pinned to
                // the measured pixel height before the dialog is resized.
                if (WebView.LayoutParameters.Height < 0)
                    WebView.LayoutParameters.Height = WebView.MeasuredHeight;

                if (e.ActivityPanDistance == 0 && e.KeyboardHeight == 0)
                {
                    // No saved params means the dialog was never resized, so there is nothing to
                    // restore.
                    if (_originalParams == null)
                        return;

                    DialogDecorView.LayoutParameters = _originalParams;
                }
                else
                {
                    // The original params are captured only once, on the first keyboard event, so
                    // later calls cannot overwrite them with _fixedParams.
                    if (_originalParams == null)
                        _originalParams = (FrameLayout.LayoutParams)DialogDecorView.LayoutParameters;

                    if (_fixedParams == null)
                        _fixedParams = new FrameLayout.LayoutParams(_originalParams.Width, 0)
                        {
                            LeftMargin = _originalParams.LeftMargin,
                            RightMargin = _originalParams.RightMargin,
                            Gravity = GravityFlags.Top | GravityFlags.CenterHorizontal
                        };
                    // Example: pan 300, top padding 20 and first child height 80 give a TopMargin
                    // of 200. With a parent of 1800, keyboard 700 and bottom padding 20, the
                    // height is 1800 - 700 + 20 + 20 + 80 = 1220.
                    _fixedParams.TopMargin = e.ActivityPanDistance - DialogDecorView.PaddingTop -
                                             DialogDecorView.GetChildAt(0).Height;
                    _fixedParams.Height = ((View)DialogDecorView.Parent).Height - e.KeyboardHeight + DialogDecorView.PaddingTop + DialogDecorView.PaddingBottom +
                                          DialogDecorView.GetChildAt(0).Height;
                    DialogDecorView.LayoutParameters = _fixedParams;
                }
                DialogDecorView.RequestLayout();
            }
        }

        FrameLayout.LayoutParams _originalParams;
        FrameLayout.LayoutParams _fixedParams;

        protected override void OnDetach()
        {
            base.OnDetach();
            // The model task may be null or still pending; only a completed model has a close task
            // to complete, and TrySetResult ignores a second completion.
            if (ModelTask != null && ModelTask.IsCompleted)//Mkae sure to close the popup window
                ModelTask.Result.ClosePopupWindowTaskCompletionSource.TrySetResult(true);

            // Unsubscribes from the static activity event so it no longer keeps this fragment
            // alive.
            MainActivity.Instance.KeyboardStateChanged -= ActivityKeyboardStateChanged;
        }
    }
}
