/*
 * Presents a brand picker, built from the catalog view model's recent, partner and coming-soon
 * lists, either as a dialog or as an ordinary inflated layout. OnCreateDialog binding-inflates the
 * layout and records it as DialogView, which makes OnCreateView return null; OnActivityCreated
 * then sets the data context, applies MvvmCross bindings for the titles, sizes the grids and fills
 * them with one inflated item per catalog entry. Each available item's view is paired with its
 * model in a shared list, so a click can set the view model's SelectedPartner. OnDestroyView
 * detaches those click handlers and drops the list and the cached view references, and dismissing
 * the dialog closes the view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using static MiviNor.Client.Infrastructure.Logger;
using MiviNor.Client.Infrastructure.View_Interfaces.Catalogs;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.Search;
using MiviNor.CommonMobile.Presenters.BrandChoosing;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using static MiviNor.CommonMobile.Logger;

namespace MiviNor.UI.Droid.FinalScreens.Splash
{
    internal class BrandChoosingFragment : FragmentBase
    {
        /// <summary>
        /// Cached view lookups: each property below fills its field on first access, and
        /// OnDestroyView resets them all to null so that a new view is looked up again instead of
        /// reusing views from the destroyed one.
        /// </summary>
        private FrameLayout _rootLayout;
        private LinearLayout _mainLayout;
        private TextView _pleaseSelect;
        private LinearLayout _warning;
        private ScrollView _mainScroll;
        private TextView _recentTitle;
        private Android.Support.V7.Widget.GridLayout _recentGrid;
        private TextView _partnersTitle;
        private Android.Support.V7.Widget.GridLayout _partnersGrid;
        private LinearLayout _comingSoon;
        private TextView _comingSoonTitle;
        private ScrollView _comingSoonScroll;
        private Android.Support.V7.Widget.GridLayout _comingSoonGrid;

        public new FrameLayout RootLayout => _rootLayout ?? (_rootLayout = this.FindViewById<FrameLayout>(Resource.Id.RootLayout));

        public new LinearLayout MainLayout => _mainLayout ?? (_mainLayout = this.FindViewById<LinearLayout>(Resource.Id.MainLayout));

        public TextView PleaseSelect => _pleaseSelect ?? (_pleaseSelect = this.FindViewById<TextView>(Resource.Id.PleaseSelect));

        public LinearLayout Warning => _warning ?? (_warning = this.FindViewById<LinearLayout>(Resource.Id.Warning));

        public new ScrollView MainScroll => _mainScroll ?? (_mainScroll = this.FindViewById<ScrollView>(Resource.Id.MainScroll));

        public TextView RecentTitle => _recentTitle ?? (_recentTitle = this.FindViewById<TextView>(Resource.Id.RecentTitle));

        public Android.Support.V7.Widget.GridLayout RecentGrid => _recentGrid ?? (_recentGrid = this.FindViewById<Android.Support.V7.Widget.GridLayout>(Resource.Id.RecentGrid));

        public TextView PartnersTitle => _partnersTitle ?? (_partnersTitle = this.FindViewById<TextView>(Resource.Id.PartnersTitle));

        public Android.Support.V7.Widget.GridLayout PartnersGrid => _partnersGrid ?? (_partnersGrid = this.FindViewById<Android.Support.V7.Widget.GridLayout>(Resource.Id.PartnersGrid));

        public LinearLayout ComingSoon => _comingSoon ?? (_comingSoon = this.FindViewById<LinearLayout>(Resource.Id.ComingSoon));

        public TextView ComingSoonTitle => _comingSoonTitle ?? (_comingSoonTitle = this.FindViewById<TextView>(Resource.Id.ComingSoonTitle));

        public ScrollView ComingSoonScroll => _comingSoonScroll ?? (_comingSoonScroll = this.FindViewById<ScrollView>(Resource.Id.ComingSoonScroll));

        public Android.Support.V7.Widget.GridLayout ComingSoonGrid => _comingSoonGrid ?? (_comingSoonGrid = this.FindViewById<Android.Support.V7.Widget.GridLayout>(Resource.Id.ComingSoonGrid));

        #region Overrides of Fragment

        public override void OnDestroyView()
        {
            // Handlers are detached first because RemoveButtonOnClick reaches the grids through
            // the cached properties that the following lines reset.
            OnDestroyViewSpecific();
            _rootLayout = null;
            _mainLayout = null;
            _pleaseSelect = null;
            _warning = null;
            _mainScroll = null;
            _recentTitle = null;
            _recentGrid = null;
            _partnersTitle = null;
            _partnersGrid = null;
            _comingSoon = null;
            _comingSoonTitle = null;
            _comingSoonScroll = null;
            _comingSoonGrid = null;
            base.OnDestroyView();
        }

        #endregion

        /// <summary>
        /// Set to IgnoreModelChanges by the constructor; OnCreateDialog compares it with the enum's
        /// default value to decide whether a touch outside the dialog cancels it.
        /// </summary>
        public BrandChoiceCaller Caller { get; set; }

        /// <summary>
        /// Pairs each clickable item view with the catalog entry it shows; only entries with
        /// IsAvailable are added, so ButtonOnClick finds no match for the others.
        /// </summary>
        private readonly List<Tuple<View, CatalogItemViewModel>> _brandItemToViewMap = new List<Tuple<View, CatalogItemViewModel>>();
        private readonly CatalogSearchListMobileViewModel _viewModel;
        private Context _context;

        public BrandChoosingFragment(CatalogSearchListMobileViewModel viewModel)
        {
            _viewModel = viewModel;
            Caller = BrandChoiceCaller.IgnoreModelChanges;
        }

        #region Implementation of Fragment

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // OnCreateDialog has already inflated the layout as the dialog's content, so a second
            // copy is not inflated here.
            if (DialogView != null)
            {
                return null;
            }
            return inflater.Inflate(Resource.Layout.BrandChoosingLayout, container, false);
        }

        /// <summary>
        /// Last column count applied by OnGlobalLayout; -1 marks that none has been applied, so the
        /// first computed count of zero or more differs from it and is applied.
        /// </summary>
        private int _columns = -1;
        /// <summary>
        /// Set in OnActivityCreated when the display is under 1000 dp wide; it picks both the
        /// starting column count and the dialog width in OnResume.
        /// </summary>
        private bool _isDeviceSmall;

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // The builder takes this themed context, so the dialog uses the light, no-action-bar
            // dialog style.
            _context = new ContextThemeWrapper(Activity, Android.Resource.Style.ThemeHoloLightDialogNoActionBar);
            AlertDialog.Builder builder = new AlertDialog.Builder(_context);

            InitBindingContext(Activity.LayoutInflater);
            // Binding inflation with a null parent lets MvvmCross bindings attach to these views;
            // the result becomes the dialog's content and DialogView.
            var hostInterfaceView = AndroidBindingContext.BindingInflate(Resource.Layout.BrandChoosingLayout, null);
            DialogView = hostInterfaceView;
            builder.SetView(hostInterfaceView).SetTitle(_viewModel.DalViewModel.Title);
            AlertDialog dialog = builder.Create();
            // Touch-outside cancels only when Caller holds the enum's default value. The
            // continuation below dismisses the dialog once the view model's close task completes,
            // and it runs on the synchronization context current during OnCreateDialog, so Dismiss
            // runs on the UI thread.
            dialog.SetCanceledOnTouchOutside(Caller == default(BrandChoiceCaller));

            #region Window Closing

            // Close dialog
            _viewModel.DalViewModel.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(t => dialog.Dismiss(), TaskScheduler.FromCurrentSynchronizationContext());

            #endregion
            return dialog;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // Set before the binding set is built and applied so the bindings resolve against this
            // view model.
            BindingContext.DataContext = _viewModel;

            #region Bindings

            #region Warning

            // Read once rather than bound, so a later change to IsWarningVisible does not update
            // the view; the same holds for the coming-soon visibility below.
            Warning.Visibility = _viewModel.DalViewModel.IsWarningVisible ? ViewStates.Visible : ViewStates.Gone;

            var set = this.CreateBindingSet<BrandChoosingFragment, CatalogSearchListMobileViewModel>();
            set.Bind(PleaseSelect).To(m => m.PleaseSelectTitle);

            #endregion

            #region Recent List

            set.Bind(PartnersTitle).To(m => m.CloudTitle);
            set.Bind(RecentTitle).For("Visible").To(m => m.DalViewModel.IsRecentBrandListVisible);
            set.Bind(RecentTitle).To(m => m.RecentTitle);

            #endregion

            #region Pending List

            set.Bind(ComingSoonTitle).To(m => m.ComingSoonTitle);

            #endregion

            // None of the bindings declared on the set take effect until this call.
            set.Apply();

            // No pending case
            ComingSoon.Visibility = _viewModel.DalViewModel.IsComingSoonPartnerListVisible ? ViewStates.Visible : ViewStates.Gone;

            #endregion

            #region Column Count

            DisplayMetrics metrics = Activity.Resources.DisplayMetrics;
            // Width in dp is pixels divided by density; for example, 1920 px at density 2 gives
            // 960 dp, so the device counts as small.
            _isDeviceSmall = metrics.WidthPixels / metrics.Density < 1000;
            // Small screens start with 2 columns and others with 3; hiding the coming-soon section
            // adds one, so a small screen without it gets 3.
            int columns = _isDeviceSmall ? 2 : 3;
            if (!_viewModel.DalViewModel.IsComingSoonPartnerListVisible)
            {
                columns++;
            }
            RecentGrid.ColumnCount = columns;
            PartnersGrid.ColumnCount = columns;

            #endregion

            #region Width adjustment

            int scrollBarWidth = ViewHelper.DpToPx(5) + MainScroll.ScrollBarSize;
            int itemWidth = ViewHelper.DpToPx(190);
            // Content width is the column count times a 190 dp item, plus 5 dp and the scrollbar
            // size; at density 2 with 3 columns that is 1140 + 10 px plus the scrollbar pixels.
            MainLayout.LayoutParameters.Width = (columns * itemWidth) + scrollBarWidth;

            #endregion

            // Items are added after the column counts are set, so the grids lay them out in that
            // many columns; the coming-soon grid's column count is left as the layout defines it.
            if (_viewModel.DalViewModel.IsComingSoonPartnerListVisible) FillPartners(ComingSoonGrid, _viewModel.DalViewModel.ComingSoonCatalogs);
            FillPartners(PartnersGrid, _viewModel.DalViewModel.Catalogs);
            if (_viewModel.DalViewModel.IsRecentBrandListVisible) FillPartners(RecentGrid, _viewModel.DalViewModel.RecentCatalogs);
        }

        public override void OnResume()
        {
            base.OnResume();

            // The widths of 660 dp and 860 dp follow the small-device flag from OnActivityCreated,
            // while the height wraps the content.
            if (ShowsDialog)
            {
                // Dialog size must be set here because do not get applied on every device, especially none Nexus
                Dialog.Window.SetLayout(ViewHelper.DpToPx(_isDeviceSmall ? 660 : 860), ViewGroup.LayoutParams.WrapContent);
            }
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            // The view model is closed whatever dismissed the dialog, before the base handling
            // runs.
            _viewModel.Close();
            base.OnDismiss(dialog);
        }

        #endregion

        #region Helper

        private void ButtonOnClick(object sender, EventArgs eventArgs)
        {
            View view = (View)sender;
            // Matches by view reference against the items registered in FillPartners; a click from
            // an unregistered view leaves SelectedPartner unchanged.
            Tuple<View, CatalogItemViewModel> data = _brandItemToViewMap.FirstOrDefault(b => b.Item1 == view);
            if (data != null)
            {
                _viewModel.SelectedPartner = data.Item2;
            }
        }

        private void OnDestroyViewSpecific()
        {
            RemoveButtonOnClick(RecentGrid);
            RemoveButtonOnClick(PartnersGrid);
            RemoveButtonOnClick(ComingSoonGrid);
        }

        /// <summary>
        /// Handlers are removed only from the direct children of a non-null grid; the map is
        /// cleared on every call, so it is empty after the three calls in OnDestroyViewSpecific.
        /// </summary>
        private void RemoveButtonOnClick(Android.Support.V7.Widget.GridLayout grid)
        {
            if (grid != null)
            {
                for (int count = 0; count < grid.ChildCount; count++)
                {
                    grid.GetChildAt(count).Click -= ButtonOnClick;
                }
            }
            _brandItemToViewMap.Clear();
        }

        #endregion

        #region Resize

        public override void OnStart()
        {
            base.OnStart();
        }

        public override void OnStop()
        {
            base.OnStop();
        }

        private void OnGlobalLayout(object sender, EventArgs eventArgs)
        {
            // Bails out when the fragment is no longer alive, before it touches any cached views.
            if (!IsAlive())
            {
                return;
            }
            int scrollBarWidth = ViewHelper.DpToPx(5) + MainScroll.ScrollBarSize;
            int itemWidth = ViewHelper.DpToPx(190);
            // Columns now come from the root layout's measured width rather than from the display;
            // for example, with a 1000 px root, a 20 px margin and 380 px items, 980 / 380 = 2.58,
            // which is truncated to 2.
            int columns = (int)(((float)RootLayout.Width - scrollBarWidth) / itemWidth);

            // Only a changed count triggers the relayout and refill, so repeated layout passes at
            // the same width do nothing; the coming-soon grid is not resized here.
            if (columns != _columns)
            {
                MainLayout.LayoutParameters.Width = (columns * itemWidth) + scrollBarWidth;
                MainLayout.RequestLayout();
                SetColumnCount(RecentGrid, columns, () => _viewModel.DalViewModel.RecentCatalogs);
                SetColumnCount(PartnersGrid, columns, () => _viewModel.DalViewModel.Catalogs);
                _columns = columns;
            }
        }

        private void SetColumnCount(Android.Support.V7.Widget.GridLayout grid, int count, Func<IEnumerable<CatalogItemViewModel>> repopulationFunc)
        {
            if (grid.ColumnCount != count)
            {
                // The grid is emptied before it is refilled to avoid duplicate items; a count of
                // zero leaves it empty and keeps its old ColumnCount. The list is fetched through
                // the delegate only when a refill happens.
                grid.RemoveAllViews();
                if (count > 0)
                {
                    grid.ColumnCount = count;
                    FillPartners(grid, repopulationFunc());
                }
            }
        }

        #endregion

        #region Partners

        private void FillPartners(Android.Support.V7.Widget.GridLayout grid, IEnumerable<CatalogItemViewModel> brandItems)
        {
            LayoutInflater inflater = LayoutInflater.From(Activity);
            foreach (CatalogItemViewModel brand in brandItems)
            {
                // The item is inflated against the grid to get matching layout parameters but is
                // not attached, so AddView below adds it exactly once.
                View root = inflater.Inflate(Resource.Layout.CatalogItemLayout, grid, false);

                var imageVw = root.FindViewById<ImageView>(Resource.Id.Image);
                // The image starts hidden; a brand without an image keeps it hidden and shows its
                // title text instead.
                imageVw.Visibility = ViewStates.Invisible;

                if (brand.HasNoImage)
                {
                    var textVw = root.FindViewById<TextView>(Resource.Id.TextVw);

                    SpannableString content = new SpannableString(brand.Title);
                    // The underline spans the whole title, from index 0 to its length.
                    content.SetSpan(new UnderlineSpan(), 0, brand.Title.Length, 0);
                    textVw.SetText(content, TextView.BufferType.Spannable);
                    textVw.SetTextColor(Color.Blue);
                    textVw.Visibility = ViewStates.Visible;
                }
                else
                {
                    var drawableEx = root.FindViewById<ImageViewEx>(Resource.Id.Image);
                    ImageHelper.SetUrlDrawable(drawableEx, brand.BrandLogo.Url, null, false, true);
                    // Unavailable brands are drawn at half opacity, and below they get no click
                    // handler.
                    drawableEx.Alpha = brand.IsAvailable ? 1f : 0.5f;
                }

                if (brand.IsAvailable)
                {
                    root.Click += ButtonOnClick;
                    _brandItemToViewMap.Add(Tuple.Create(root, brand));
                }

                // The tag holds the title for every item, whether or not it is clickable.
                root.Tag = brand.Title;
                grid.AddView(root);
            }
        }
        #endregion
    }
}
