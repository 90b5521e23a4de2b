/*
 * A fragment that shows a row of tabs and one child fragment taken from a tabbed view model. Once
 * the model loads, MvvmCross bindings push its Tabs into the Tabs setter, which rebuilds the tab
 * views. They also push its current view model into CurrentModel, which builds a child fragment
 * from the first matching generator and swaps it into the content frame. Tab items and tab views
 * get handlers that are removed before each rebuild and when the view is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.MyShop;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.FinalScreens.Jobs;
using MvvmCross.Binding.BindingContext;
using Fragment = Android.Support.V4.App.Fragment;

namespace MiviNor.UI.Droid.Infrastructure
{
	public class TabbedFragment : FragmentModelBaseTaskbar<TabbedViewModelBase>
	{
		/// <summary>
		/// Checked in list order; the first entry whose Match accepts the model builds the child.
		/// </summary>
		private readonly List<IChildMap> _childGenerators;
		private readonly bool _hasSharedOverlay;
		/// <summary>
		/// The child fragment added last, removed when a new model has no matching generator.
		/// </summary>
		private Fragment _oldFragment;
		private FrameLayout _contentFrame;
		private LinearLayout _tabLayout;
		private LinearLayout _overlay;
		private TextView _shareLabel;
		private FrameLayout _progressBar;
		private TextView _loadingMessage;
		/// <summary>
		/// The tab items whose PropertyChanged is hooked, kept so UnhookTabs detaches exactly
		/// those.
		/// </summary>
		private readonly List<MenuBarItemViewModel> _hookedTabs = new List<MenuBarItemViewModel>();
		public TabbedFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

	    /// <summary>
	    /// Maps one model type to a fragment factory. Generate wraps the model in an already
	    /// completed Task, so the factory gets its model at once. Generate should be called only
	    /// after Match returns true, because the cast throws otherwise.
	    /// </summary>
	    public class ChildMap<T> : IChildMap where T : ModelBase
	    {
	        private readonly Func<Task<T>, Fragment> _fragmentGenerator;

	        public ChildMap(Func<Task<T>, Fragment> fragmentGenerator)
	        {
	            _fragmentGenerator = fragmentGenerator;
	        }

	        public bool Match(ModelBase candidate)
	        {
	            return candidate is T;
	        }

	        public Fragment Generate(ModelBase argument)
	        {
	            return _fragmentGenerator(Task.FromResult((T) argument));
	        }
	    }

	    public interface IChildMap
        {
            bool Match(ModelBase candidate);
            Fragment Generate(ModelBase argument);
        }

        public TabbedFragment(Task<TabbedViewModelBase> model, List<IChildMap> childGenerators, bool hasSharedOverlay = false) : base(model, null, true)
		{
            _hasSharedOverlay = hasSharedOverlay;
            _childGenerators = childGenerators;
        }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			InitBindingContext(inflater);
			return AndroidBindingContext.BindingInflate(Resource.Layout.fragment_menu_bar_tabbed, container, false);
		}

		public override void OnInitialViewSetup()
		{
			ContentFrame.FixOneDpPadding();
            if (_hasSharedOverlay) ShareLabel.SetText(JobEditInformationDetailsFragment.GetSharedWithWorkgroupText(Context), TextView.BufferType.Spannable);
        }

        protected override void OnModelLoadedOnUiThread(TabbedViewModelBase model)
        {
            DataContext = model;

            var set = this.CreateBindingSet<TabbedFragment, TabbedViewModelBase>();
            // When these bindings update, they call the Tabs and CurrentModel setters, which build
            // the tabs and the child fragment.
            set.Bind().For(v => v.Tabs).To(m => m.Tabs);
            set.Bind().For(v => v.CurrentModel).To(m => m.CurrentViewModel);
            set.Apply();

			// The progress and wait-message bindings apply only to models that implement
			// IModelWithDalViewModel.
			if (DataContext is IModelWithDalViewModel)
			{
                var dalSet = this.CreateBindingSet<TabbedFragment, IModelWithDalViewModel>();
                dalSet.Bind(ProgressBar).For("Visible").To(m => m.DalViewModel.IsBusy);
                dalSet.Bind(LoadingMessage).To(m => m.DalViewModel.WaitMessage);
                dalSet.Apply();
            }
		}

        private void ReloadTabs()
        {
            UnhookTabs();

            // Nothing is left after UnhookTabs, so this only covers views added outside it.
            TabLayout.RemoveAllViews();

            for (var i = 0; i < DataContext.Tabs.Count; i++)
            {
                var item = DataContext.Tabs[i];
                var child = LayoutInflater.From(Activity).Inflate(Resource.Layout.item_menu_bar_tab, TabLayout, false);
                child.FindViewById<ImageViewEx>(Android.Resource.Id.Icon).SetUrlDrawable(item.Image?.Url, null, false, true);
                child.FindViewById<TextView>(Android.Resource.Id.Text1).Text = item.Name;
                item.PropertyChanged += TabOnPropertyChanged;
                _hookedTabs.Add(item);
                child.Click += TabOnClick;
                // The Tag holds the tab index, so child i always matches Tabs[i] for clicks and
                // property updates.
                child.Tag = i;
                child.Visibility = item.Visible ? ViewStates.Visible : ViewStates.Gone;
                child.Activated = item.IsSelected;
                TabLayout.AddView(child);
            }
        }

        private void TabOnPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (!IsAlive()) return;
            var item = (MenuBarItemViewModel)sender;

            // This relies on child order matching Tabs order as ReloadTabs built it.
            if (eventArgs.PropertyName == nameof(item.Visible))
                TabLayout.GetChildAt(Tabs.IndexOf(item)).Visibility = item.Visible ? ViewStates.Visible : ViewStates.Gone;
            else if (eventArgs.PropertyName == nameof(item.IsSelected))
                TabLayout.GetChildAt(Tabs.IndexOf(item)).Activated = item.IsSelected;
        }

        private void TabOnClick(object sender, EventArgs eventArgs)
        {
            var child = (View)sender;
            // The tab is resolved through the stored index, and its Clicked is called with null.
            DataContext.Tabs[(int)child.Tag].Clicked(null);
        }

        public ModelBase CurrentModel
        {
            get { return DataContext.CurrentViewModel; }
            set
            {
                // LINQ runs lazily, so only the first matching generator's Generate is invoked. If
                // none matches, fragment is null.
                var fragment = _childGenerators.Where(child => child.Match(value)).Select(child => child.Generate(value)).FirstOrDefault();

                using (var transaction = ChildFragmentManager.BeginTransaction())
                {
                    // Replace swaps out whatever sits in content_frame; with no new fragment, the
                    // old one is removed so the frame empties.
                    if (fragment != null) transaction.Replace(Resource.Id.content_frame, fragment);
                    else if (_oldFragment != null) transaction.Remove(_oldFragment);
                    transaction.SetTransition((int)FragmentTransit.None);
                    transaction.Commit();
                    // Null is stored when nothing matched, so a following unmatched model removes
                    // nothing.
                    _oldFragment = fragment;
                }

                // The overlay shows only when DataContext is a MyShopMobileViewModel whose flag is
                // true; every other model hides it.
                if (_hasSharedOverlay) Overlay.Visibility = (DataContext as MyShopMobileViewModel)?.DalViewModel.IsSharedInWorkgroupVisible == true ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public ObservableCollection<MenuBarItemViewModel> Tabs
        {
            get { return DataContext.Tabs; }
            // The bound value is ignored, and the rebuild always reads DataContext.Tabs.
            set { ReloadTabs(); }
        }

        /// <summary>
        /// Unhooks handlers from the tab views and tab items before the view is destroyed.
        /// </summary>
        private void OnDestroyViewSpecific()
        {
            UnhookTabs();
        }

        private void UnhookTabs()
        {
            // Index 0 is removed until the layout is empty, and each view's click handler is
            // detached first.
            while (TabLayout.ChildCount > 0)
            {
                TabLayout.GetChildAt(0).Click -= TabOnClick;
                TabLayout.RemoveViewAt(0);
            }
            foreach (var hooked in _hookedTabs) hooked.PropertyChanged -= TabOnPropertyChanged;
            _hookedTabs.Clear();
        }

        public FrameLayout ContentFrame
        {
            // The view is cached after the first lookup; OnDestroyView clears the cache so a
            // recreated view is searched again.
            get { return _contentFrame ?? (_contentFrame = this.FindViewById<FrameLayout>(Resource.Id.content_frame)); }
        }

        public LinearLayout TabLayout
        {
            get { return _tabLayout ?? (_tabLayout = this.FindViewById<LinearLayout>(Resource.Id.tab_layout)); }
        }

        public LinearLayout Overlay
        {
            get { return _overlay ?? (_overlay = this.FindViewById<LinearLayout>(Resource.Id.overlay)); }
        }

        public TextView ShareLabel
        {
            get { return _shareLabel ?? (_shareLabel = this.FindViewById<TextView>(Resource.Id.share_label)); }
        }

        public FrameLayout ProgressBar
        {
            get { return _progressBar ?? (_progressBar = this.FindViewById<FrameLayout>(Resource.Id.progress_bar)); }
        }

        public TextView LoadingMessage
        {
            get { return _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.loading_message)); }
        }

        public override void OnDestroyView()
        {
            // Unhooking runs before the cached views are cleared, because it works through
            // TabLayout.
            OnDestroyViewSpecific();
            _contentFrame = null;
            _tabLayout = null;
            _overlay = null;
            _shareLabel = null;
            _progressBar = null;
            _loadingMessage = null;
            base.OnDestroyView();
        }
    }
}
