/*
 * Shows export partners as tiles in three grids (recent, cloud and coming soon), filled from the
 * loaded view model through MvvmCross bindings whose setters rebuild a whole grid at a time. After
 * the model loads, the binding pushes pane visibility and partner lists into the Binding*
 * properties. A global layout listener, attached in OnStart and removed in OnPause, works out how
 * many 190dp columns fit, narrows the main layout to match, and resizes the recent and cloud
 * grids. Tapping an enabled tile checks write permission and then stores that tile's item as the
 * model's selected partner. View lookups are cached lazily, and OnDestroyView clears them along
 * with the column count so a recreated view starts fresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using MiviNor.Client.Infrastructure.View_Models.Job;
using MiviNor.CommonMobile.Helpers;
using static MiviNor.CommonMobile.Logger;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using GridLayout = Android.Support.V7.Widget.GridLayout;
using MiviNor.MobilePresenters.Presenters.Jobs;

namespace MiviNor.UI.Droid.FinalScreens.Jobs
{
    internal class  JobExportPartnersFragment 
		: FragmentModelBase<IEditJobSplitViewMainViewModel>
	{
        public JobExportPartnersFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public JobExportPartnersFragment(Task<IEditJobSplitViewMainViewModel> model, MobilePresenters.Models.UiModelsBase.ModelBase parentModel = null) : base(model, parentModel) { }

        /// <summary>
        /// Set only in OnModelLoadedOnUiThread; the binding getters and the repopulation lambdas
        /// read through it.
        /// </summary>
        private ExportJobPartnersMobileViewModel _typedModel;
        /// <summary>
        /// Last column count applied, or -1 when none has been applied yet, so the first layout
        /// pass always differs and runs the resize; OnDestroyView resets it to -1.
        /// </summary>
        private int _columns = -1;
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			InitBindingContext(inflater);
			return inflater.Inflate(Resource.Layout.fragment_export_job_partners, container, false);
		}

		/// <summary>
		/// Every pane title starts hidden; PartnersTitle is shown on model load, and the recent and
		/// coming soon panes are shown only through their bound visibility flags.
		/// </summary>
		public override void OnInitialViewSetup()
		{
			PleaseSelect.Text = Common.ClientLocalizableResources.Resource.ExportJobSelectPartnerText;

			RecentTitle.Text = Common.ClientLocalizableResources.Resource.ExportJobRecentPartners;
			RecentTitle.Visibility = ViewStates.Gone;
			PartnersTitle.Text = Common.ClientLocalizableResources.Resource.ExportJobCloudPartners;
			PartnersTitle.Visibility = ViewStates.Gone;
			ComingSoonTitle.Text = Common.ClientLocalizableResources.Resource.ExportJobCommingSoonPartners;
			ComingSoon.Visibility = ViewStates.Gone;
        }

        public override void OnStart()
        {
            base.OnStart(); 

			// Raised on every layout pass of the view tree; the handler is removed again in
			// OnPause.
			this.FragmentView.ViewTreeObserver.GlobalLayout += OnGlobalLayout;
        }

        /// <summary>
        /// Runs on each layout pass but only changes anything when the column count differs from
        /// the last one applied, which also stops the RequestLayout below from triggering repeated
        /// work.
        /// </summary>
        private void OnGlobalLayout(object sender, EventArgs eventArgs)
        {

			if (!IsAlive())
				return;

            var margin = ViewHelper.DpToPx(5);
            margin += MainScroll.ScrollBarSize;

            int xstride = ViewHelper.DpToPx(190);

            // Integer division keeps whole columns only; e.g. at 2 px per dp with a 10 px scroll
            // bar, margin is 20 and the stride 380, so a 1000 px root gives (1000 - 20) / 380 = 2
            // columns and a main layout width of 2 * 380 + 20 = 780.
            int columns = (RootLayout.Width - margin) / xstride;

            if (columns != this._columns)
            {
                Log.Debug("JEPF.OnGlobalLayout: Column count changed from {0} to {1}", this._columns, columns);

                // Narrows the main layout to exactly the whole columns plus margin; the width is
                // changed on the existing LayoutParameters object, so RequestLayout is needed for
                // it to take effect.
                MainLayout.LayoutParameters.Width = columns * xstride + margin;
                MainLayout.RequestLayout();

                // Only the recent and cloud grids follow the computed column count; the coming
                // soon grid keeps its own.
                this.SetColumnCount(RecentGrid, columns,
                    () => this._typedModel.DalViewModel.RecentPartnersList);

                this.SetColumnCount(PartnersGrid, columns, 
                    () => this._typedModel.DalViewModel.CloudPartnersList);

                this._columns = columns;
            }
        }

        /// <summary>
        /// A larger count just raises ColumnCount and leaves the existing tiles in place; a smaller
        /// count clears the grid before lowering it and then refills it from the list the lambda
        /// returns, so the tiles are placed again within the narrower grid; an equal count changes
        /// nothing.
        /// </summary>
        private void SetColumnCount(GridLayout grid, int count, Func<ICollection<ReportPartnerItemViewModel>> repopulationFunc)
        {
            if (grid.ColumnCount < count)
                grid.ColumnCount = count;

            if (grid.ColumnCount > count)
            {
                grid.RemoveAllViews();
                grid.ColumnCount = count;
                FillPartners(grid, repopulationFunc());
            }
        }

		/// <summary>
		/// Casts the model, so any other IEditJobSplitViewMainViewModel type throws
		/// InvalidCastException here. DataContext is set before the binding set is built so the
		/// bindings resolve against this model.
		/// </summary>
		protected override void OnModelLoadedOnUiThread(IEditJobSplitViewMainViewModel model)
		{
			_typedModel = (ExportJobPartnersMobileViewModel)model;

            Log.Debug("JEPF.OnModelLoaded: Recents {0}, ComingSoon {1}", 
                this._typedModel.DalViewModel.IsRecentPartnerListVisible, this._typedModel.DalViewModel.IsComingSoonPartnerListVisible);

            this.DataContext = this._typedModel;

            var set = this.CreateBindingSet<JobExportPartnersFragment, ExportJobPartnersMobileViewModel>();

            set.Bind().For(v => v.BindingComingSoonPaneVisible).To(m => m.DalViewModel.IsComingSoonPartnerListVisible);
            set.Bind().For(v => v.BindingRecentPaneVisible).To(m => m.DalViewModel.IsRecentPartnerListVisible);
            set.Bind().For(v => v.BindingPartners).To(m => m.DalViewModel.CloudPartnersList);
            set.Bind().For(v => v.BindingRecentPartners).To(m => m.DalViewModel.RecentPartnersList);
            set.Bind().For(v => v.BindingComingSoonPartners).To(m => m.DalViewModel.ComingSoonPartnersList);

            // The cloud pane has no visibility flag in the model, so it is shown as soon as the
            // model is loaded.
            PartnersTitle.Visibility = PartnersGrid.Visibility = ViewStates.Visible;

            // Applying the set pushes the current model values through the Binding* setters below,
            // which fills the three grids and shows or hides the optional panes.
            set.Apply();
        }

        /// <summary>
        /// Getters read the model directly; the setter shows or hides the title and grid of the
        /// recent pane together.
        /// </summary>
        public bool BindingRecentPaneVisible
        {
            get => this._typedModel.DalViewModel.IsRecentPartnerListVisible;
            set => RecentTitle.Visibility = RecentGrid.Visibility = value ?
                ViewStates.Visible : ViewStates.Gone;
        }
        /// <summary>
        /// Only the ComingSoon container is toggled; its title and grid sit inside it and are not
        /// touched.
        /// </summary>
        public bool BindingComingSoonPaneVisible
        {
            get => this._typedModel.DalViewModel.IsComingSoonPartnerListVisible;
            set => ComingSoon.Visibility = value ?
                ViewStates.Visible : ViewStates.Gone;
        }
        /// <summary>
        /// Each binding list setter rebuilds the matching grid from scratch with the assigned
        /// collection.
        /// </summary>
        public ObservableCollection<ReportPartnerItemViewModel> BindingRecentPartners
        {
            get => _typedModel.DalViewModel.RecentPartnersList;
            set => FillPartners(RecentGrid, value);
        }
        public ObservableCollection<ReportPartnerItemViewModel> BindingPartners
        {
            get => _typedModel.DalViewModel.CloudPartnersList;
            set => FillPartners(PartnersGrid, value);
        }
        public ObservableCollection<ReportPartnerItemViewModel> BindingComingSoonPartners
        {
            get => _typedModel.DalViewModel.ComingSoonPartnersList;
            set => FillPartners(ComingSoonGrid, value);
        }

        /// <summary>
        /// Clears the grid and inflates one tile per item in list order; an empty list leaves the
        /// grid empty, and a null grid or list throws ArgumentNullException. Returns early once
        /// IsAlive reports false, so a binding update arriving after the fragment is gone adds
        /// nothing.
        /// </summary>
        private void FillPartners(GridLayout grid, ICollection<ReportPartnerItemViewModel> list)
        {
			if (!IsAlive())
				return;

            if (grid == null || list == null)
                throw new ArgumentNullException();

            Log.Debug("JEPF.FillPartners: Grid {0}, adding {1} in {2} columns", 
                grid.Id, list.Count(), grid.ColumnCount);

            grid.RemoveAllViews();

            var inflater = LayoutInflater.From(Activity);

            foreach (var item in list)
            {
                // Not attached on inflate; the view is added explicitly with AddView at the end of
                // the loop.
                var view = inflater.Inflate(Resource.Layout.manufacturer_item, grid, false);

                ((ImageView)view.FindViewById(Resource.Id.itemIsNew)).Visibility = item.IsNew ? ViewStates.Visible : ViewStates.Gone;
                // Tiles show either the name as underlined blue text or an image loaded from the
                // item's URL, never both.
                if (item.IsTileNameVisible)
                {
                    var text = (TextView)view.FindViewById(Resource.Id.MftTileText);
                    var content = new SpannableString(item.TileName);
                    content.SetSpan(new UnderlineSpan(), 0, item.TileName.Length, 0);
                    text.SetText(content, TextView.BufferType.Spannable);
                    text.SetTextColor(Color.Blue);
                    text.Visibility = ViewStates.Visible;
                }
                else
                {
                    var image = (ImageViewEx)view.FindViewById(Resource.Id.PartnersTileImage);

                    // ImageSource must be an absolute Uri, since AbsoluteUri throws for a relative
                    // one.
                    image.SetUrlDrawable(item.ImageSource.AbsoluteUri, null, false, true);
                    // Disabled tiles are drawn at half opacity; name tiles get no such dimming.
                    image.Alpha = item.IsEnabled ? 1f : .5f;
                }
                var closureItem = item;
                // Disabled tiles get no click handler. The returned task is handed to
                // TaskHelper.AndDoNothing rather than awaited.
                if (item.IsEnabled)
                {
                    view.Click += (s, e) => TaskHelper.AndDoNothing(PartnerClick(closureItem));
                }
                // Tags the tile with its name, or with its image id when it shows an image.
                view.Tag = item.IsTileNameVisible ? item.TileName : item.ImageId.ToString();
                grid.AddView(view);
            }
        }

        /// <summary>
        /// If write permission is not granted, shows the download error toast and leaves the
        /// selection unchanged; otherwise assigns the item to the model's SelectedPartner.
        /// </summary>
        private async Task PartnerClick(ReportPartnerItemViewModel item)
        {
            if(!await PermissionManager.AssertWritePermission(Activity))
            {
                Toast.MakeText(Activity, Common.ClientLocalizableResources.Resource.DownloadError, ToastLength.Long).Show();
                return;
            }
            _typedModel.SelectedPartner = item;
        }

        public override void OnDetach()
        {
            base.OnDetach();

            Debug("OnDetach");
        }

		public override void OnPause()
		{
			base.OnPause();

			this.FragmentView.ViewTreeObserver.GlobalLayout -= OnGlobalLayout;
		}

		/// <summary>
		/// Empties the recent and cloud grids; the coming soon grid is left as it is.
		/// </summary>
		private void OnDestroyViewSpecific()
		{
			RecentGrid.RemoveAllViews();
			PartnersGrid.RemoveAllViews();
		}

		/// <summary>
		/// Each view is looked up once and cached in its backing field below; OnDestroyView nulls
		/// the fields so lookups after a view is recreated find the new views.
		/// </summary>
		public FrameLayout RootLayout => _rootLayout ?? (_rootLayout = this.FindViewById<FrameLayout>(Resource.Id.root_layout));
		public LinearLayout MainLayout => _mainLayout ?? (_mainLayout = this.FindViewById<LinearLayout>(Resource.Id.main_layout));
		public TextView PleaseSelect => _pleaseSelect ?? (_pleaseSelect = this.FindViewById<TextView>(Resource.Id.select));
		public LinearLayout Warning => _warning ?? (_warning = this.FindViewById<LinearLayout>(Resource.Id.warningText));
		public ScrollView MainScroll => _mainScroll ?? (_mainScroll = this.FindViewById<ScrollView>(Resource.Id.mainScroll));
		public TextView RecentTitle => _recentTitle ?? (_recentTitle = this.FindViewById<TextView>(Resource.Id.titleRecent));
		public GridLayout RecentGrid => _recentGrid ?? (_recentGrid = this.FindViewById<GridLayout>(Resource.Id.recentGrid));
		public TextView PartnersTitle => _partnersTitle ?? (_partnersTitle = this.FindViewById<TextView>(Resource.Id.titlePartners));
		public GridLayout PartnersGrid => _partnersGrid ?? (_partnersGrid = this.FindViewById<GridLayout>(Resource.Id.partnersGrid));
		public LinearLayout ComingSoon => _comingSoon ?? (_comingSoon = this.FindViewById<LinearLayout>(Resource.Id.comingSoon));
		public TextView ComingSoonTitle => _comingSoonTitle ?? (_comingSoonTitle = this.FindViewById<TextView>(Resource.Id.titlePartnersComingSoon));
		public ScrollView ComingSoonScroll => _comingSoonScroll ?? (_comingSoonScroll = this.FindViewById<ScrollView>(Resource.Id.comingSoonScroll));
		public GridLayout ComingSoonGrid => _comingSoonGrid ?? (_comingSoonGrid = this.FindViewById<GridLayout>(Resource.Id.comingSoonGrid));
        private FrameLayout _rootLayout;
        private LinearLayout _mainLayout;
        private TextView _pleaseSelect;
        private LinearLayout _warning;
        private ScrollView _mainScroll;
        private TextView _recentTitle;
        private GridLayout _recentGrid;
        private TextView _partnersTitle;
        private GridLayout _partnersGrid;
        private LinearLayout _comingSoon;
        private TextView _comingSoonTitle;
        private ScrollView _comingSoonScroll;
        private GridLayout _comingSoonGrid;
        /// <summary>
        /// OnDestroyViewSpecific runs first because it still reads the cached grids. Resetting
        /// _columns to -1 makes the next layout pass on a new view apply the column count again.
        /// </summary>
        public override void OnDestroyView()
		{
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
			_columns = -1;
			base.OnDestroyView();
		}
	}
}
