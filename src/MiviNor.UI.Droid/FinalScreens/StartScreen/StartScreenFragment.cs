/*
 * Shows the start screen: a menu list loaded from a presenter model, a loading indicator, an
 * optional web-app invitation banner and a custom logo. OnInitialViewSetup runs while the model
 * loads; it shows the progress indicator, hides the list and banner, and applies the theme's list
 * padding and divider. OnModelLoadedOnUiThread then hides the progress indicator, fills the banner
 * and sets the list adapter. Item clicks are forwarded to the matching menu item with a 500 ms
 * guard against repeated taps. The views are cached lazily and released in OnDestroyView.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Android.Content.Res;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Runtime;
using MiviNor.CommonMobile.Presenters.StartScreen;
using MiviNor.MobilePresenters.Presenters.User.MessagingCenter;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using LocalizedResource = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.UI.Droid.FinalScreens.StartScreen
{
  internal class StartScreenFragment : FragmentModelBaseTaskbar<StartScreenPresenter.Model>, AdapterView.IOnItemClickListener
  {
    /// <summary>
    /// Null is cast to the model base type to select the base constructor overload.
    /// </summary>
    public StartScreenFragment(Task<StartScreenPresenter.Model> model) : base(model, (MiviNor.MobilePresenters.Models.UiModelsBase.ModelBase)null, true) {}

    protected StartScreenFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      return inflater.Inflate(Resource.Layout.START_SCREEN_LAYOUT, container, false);
    }

    public override void OnInitialViewSetup()
    {
      ListView.OnItemClickListener = this;
      LoadingMessage.Text = LocalizedResource.LoadingData;

      ProgressBar.Visibility = ViewStates.Visible;
      ListView.Visibility = ViewStates.Invisible;
      WebAppNotification.Visibility = ViewStates.Gone;

      //apply the theme to the divider styling
      TypedArray styledAttributes = Context.Theme.ObtainStyledAttributes(new[] { Resource.Attribute.ListViewPaddingAllScreens, Resource.Attribute.ListViewPaddingOnlyLeftAndRight,Resource.Attribute.listViewDivider, Resource.Attribute.listViewDividerThin });
      // Indices 0 and 1 match the first two attributes in the requested array; 0 is used when an
      // attribute is not set.
      int listViewPadding = styledAttributes.GetDimensionPixelOffset(0, 0);
      int listViewPaddingOnlyLeftAndRightInPixels = styledAttributes.GetDimensionPixelOffset(1, 0);
      // The themed padding is added on top of the list's existing padding on all four sides.
      ListView.SetPadding(ListView.PaddingLeft+listViewPadding, ListView.PaddingTop+listViewPadding, ListView.PaddingRight+listViewPadding, ListView.PaddingBottom+listViewPadding);
      // Uses the divider at index 2 when the full padding is larger than the left-and-right
      // padding, otherwise the thin divider at index 3. For example, 16 px against 8 px picks
      // index 2 with a divider height of 16.
      ListView.Divider = styledAttributes.GetDrawable(listViewPadding > listViewPaddingOnlyLeftAndRightInPixels ? 2 : 3);
      ListView.DividerHeight = Math.Max(listViewPadding, listViewPaddingOnlyLeftAndRightInPixels);
      // The TypedArray must not be read after Recycle, so every value is taken first.
      styledAttributes.Recycle();
    }

    protected override void OnModelLoadedOnUiThread(StartScreenPresenter.Model model)
    {
      ProgressBar.Visibility = ViewStates.Gone;
      // Sets the banner text, with the link text between spaces acting as a clickable span that
      // launches the web app.
      WebAppTextView.SetTextWithAClickableSpan(LocalizedResource.WebAppAvailable, " " + LocalizedResource.ClickToTryWebApp + " ", string.Empty, v => model.LaunchWebApp());
      WebAppNotification.Visibility = model.WebAppInvitationVisible ? ViewStates.Visible : ViewStates.Gone;
      int padding = ViewHelper.DpToPx(10);
      // Gives the banner a 10 dp margin on the left, top and right and none at the bottom.
      WebAppNotification.LayoutParameters.SetMargins(new Thickness(padding, padding, padding, 0));
      ListView.Visibility = ViewStates.Visible;
      ListView.RequestLayout();
      ListView.Adapter = new StartScreenAdapter(model.MenuItems);
      CustomLogo.SetUrlDrawable(model.CustomLogo);
    }

    /// <summary>
    /// Clicks are ignored until the model task has completed, because the position indexes into the
    /// loaded MenuItems that back the adapter.
    /// </summary>
    public void OnItemClick(AdapterView parent, View view, int position, long id)
    {
      if (_clickedRecently)
        return;

      if (ModelTask != null && ModelTask.IsCompleted)
      {
        _clickedRecently = true;
        ModelTask.Result.MenuItems[position].Click();
        // The flag is reset 500 ms later on a background continuation. For example, a second tap
        // 200 ms after the first is ignored.
        Task.Delay(500).ContinueWith(t => _clickedRecently = false);
      }
    }

    bool _clickedRecently;

    /// <summary>
    /// Detaches the click listener so the list no longer calls back into this fragment.
    /// </summary>
    void OnDestroyViewSpecific()
    {
      if (ListView != null)
        ListView.OnItemClickListener = null;
    }

    private LinearLayout _webAppNotification;
    private TextViewFixingLinks _webAppTextView;
    private ListView _listView;
    private LinearLayout _bottomLayout;
    private ImageViewEx _customLogo;
    private LinearLayout _progressBar;
    private TextView _loadingMessage;

    public LinearLayout WebAppNotification => _webAppNotification ?? (_webAppNotification = this.FindViewById<LinearLayout>(Resource.Id.webAppNotification));
    public TextViewFixingLinks WebAppTextView => _webAppTextView ?? (_webAppTextView = this.FindViewById<TextViewFixingLinks>(Resource.Id.webAppNotificationText));
    public ListView ListView => _listView ?? (_listView = this.FindViewById<ListView>(Resource.Id.listView));
    public LinearLayout BottomLayout => _bottomLayout ?? (_bottomLayout = this.FindViewById<LinearLayout>(Resource.Id.bottomLayout));
    public ImageViewEx CustomLogo => _customLogo ?? (_customLogo = this.FindViewById<ImageViewEx>(Resource.Id.customLogo));
    public LinearLayout ProgressBar => _progressBar ?? (_progressBar = this.FindViewById<LinearLayout>(Resource.Id.progressbar));
    public TextView LoadingMessage => _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.loading_message));

    /// <summary>
    /// Detaches the listener while the cached list is still available, then clears the caches
    /// before calling the base.
    /// </summary>
    public override void OnDestroyView()
    {
      OnDestroyViewSpecific();

      _webAppNotification = null;
      _webAppTextView = null;
      _listView = null;
      _bottomLayout = null;
      _customLogo = null;
      _progressBar = null;
      _loadingMessage = null;
      base.OnDestroyView();
    }
  }
}
