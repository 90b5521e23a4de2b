/*
 * Shows the job features spreadsheet for a FeaturesForJobPresenter.Model that arrives as a Task.
 * The view is inflated through a binding context, and a loading message and progress pane are
 * shown first. In the model-loaded hook, a menu is built, a row double-click is wired to the
 * model's edit button, and the spreadsheet content and visibility are bound to the model. View
 * references are found by id on first use and cached, and the cache and menu are released in
 * OnDestroyView.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Transformations;
using FFImageLoading.Views;
using MiviNor.Common;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.WeakSubscription;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.CommonMobile.Interfaces;

using System;
using MiviNor.MobilePresenters.Presenters.Jobs;
using System.Threading.Tasks;


namespace MiviNor.UI.Droid.FinalScreens.Jobs
{
    class JobFeaturesFragment : FragmentModelBase<FeaturesForJobPresenter.Model>
    {
		/// <summary>
		/// Disposable returned by MenuHelper.CreateMenu; OnDestroyViewSpecific disposes it so the
		/// menu goes away with the view.
		/// </summary>
		private IDisposable _menuHelper;
		private LinearLayout _menuLayoutTop;
		private FrameLayout _progressBarPane;
		private SpreadSheetView _spreadSheetLayout;
		private LinearLayout _progressBar;
		private TextView _loadingMessage;
		public LinearLayout MenuLayoutTop
		{
			// Looks the view up by id on first access and caches it; OnDestroyView clears the
			// cache, so a recreated view is looked up again instead of reusing a reference from
			// the old hierarchy.
			get { return _menuLayoutTop ?? (_menuLayoutTop = this.FindViewById<LinearLayout>(Resource.Id.menuLayoutTop)); }
		}
		public FrameLayout ProgressBarPane
		{
			get { return _progressBarPane ?? (_progressBarPane = this.FindViewById<FrameLayout>(Resource.Id.progressBarPane)); }
		}
		public SpreadSheetView SpreadSheetLayout
		{
			get { return _spreadSheetLayout ?? (_spreadSheetLayout = this.FindViewById<SpreadSheetView>(Resource.Id.spreadSheetLayout)); }
		}
		public LinearLayout ProgressBar
		{
			get { return _progressBar ?? (_progressBar = this.FindViewById<LinearLayout>(Resource.Id.progressBar)); }
		}
		public TextView LoadingMessage
		{
			get { return _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.loadingMessage)); }
		}
        public JobFeaturesFragment(Task<FeaturesForJobPresenter.Model> model) : base(model)
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // AndroidBindingContext must be initialised here, because BindingInflate on the next
            // line uses it.
            InitBindingContext(inflater);
            return this.AndroidBindingContext.BindingInflate(Resource.Layout.FragmentJobFeatures, container, false);
        }

        public override void OnInitialViewSetup()
        {
            // The pane starts visible; OnLoadingTaskStateChanged and the IsBusy binding change it
            // later.
            this.LoadingMessage.Text = Resource.LoadingJobFeatures;
            this.ProgressBarPane.Visibility = ViewStates.Visible;
        }

		protected override void OnModelLoadedOnUiThread(FeaturesForJobPresenter.Model model)
		{
			_menuHelper = MenuHelper.CreateMenu(this.MenuLayoutTop, model.Menu, false);

			this.SpreadSheetLayout.RowDoubleClickOverride += () => { model.EditButton.Click(); };

			this.DataContext = model;

			var bindingSet = this.CreateBindingSet<JobFeaturesFragment, FeaturesForJobPresenter.Model>();
			bindingSet.Bind(SpreadSheetLayout).For(v => v.Model).To(m => m.SpreadSheet);
			// Pane visibility is driven both by this binding and by OnLoadingTaskStateChanged, so
			// whichever updates last wins.
			bindingSet.Bind(ProgressBarPane).For("Visible").To(m => m.DalViewModel.IsBusy);
			bindingSet.Bind(LoadingMessage).To(m => m.LoadingMessage);
			// The spreadsheet is hidden only when the source is empty and nothing is busy; e.g.
			// empty items with IsBusy false gives Or(false, false), so it is hidden, while IsBusy
			// true keeps it shown.
			bindingSet.Bind(SpreadSheetLayout).For("Visible").To(
				"Or(Not(DalViewModel.IsItemsSourceEmpty), DalViewModel.IsBusy)");
			bindingSet.Apply();

		}

		protected override void OnLoadingTaskStateChanged(bool isRunning, bool justStopped)
		{
			// Gone removes the pane from layout entirely once loading stops.
			this.ProgressBarPane.Visibility = isRunning ? ViewStates.Visible : ViewStates.Gone;
		}


		private void OnDestroyViewSpecific()
		{
			_menuHelper?.Dispose();
		}

		public override void OnDestroyView()
		{
			this.OnDestroyViewSpecific();
			// Nulling the caches makes the lazy getters resolve fresh views if the view is created
			// again.
			_menuLayoutTop = null;
			_progressBarPane = null;
			_spreadSheetLayout = null;
			_progressBar = null;
			_loadingMessage = null;

			base.OnDestroyView();
		}
	}
}
