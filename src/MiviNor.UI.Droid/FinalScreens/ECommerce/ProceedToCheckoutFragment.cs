/*
 * Shows a checkout grid of image cells with a menu, a loading message and a progress overlay. A
 * tap on a grid item calls Click on the model item at the same position. The grid's items are
 * bound to the model's Items list, and each time that list is replaced the selection is cleared.
 * Cached view references and the menu handle are released when the view is destroyed.
 */
#pragma warning disable 1591

namespace MiviNor.UI.Droid.FinalScreens.ECommerce
{
	using System;
	using System.Threading.Tasks;
	using System.Collections.Generic;
	using Android.OS;
	using Android.Runtime;
	using Android.Views;
	using Android.Widget;
	using MvvmCross.Binding.BindingContext;
	using MvvmCross.Platforms.Android.Binding;
	using MvvmCross.Platforms.Android.Binding.Views;
	using UI.Droid.Infrastructure;
	using MiviNor.CommonMobile.Presenters.ECommerce;
	using MiviNor.CommonMobile.Presenters.ProductView;
	using MiviNor.MobilePresenters.Models.UiModelsBase;
	using UI.Droid.Extensions;

	/// <summary>
	/// The fragment is its own item-click listener, attached to the grid in OnInitialViewSetup.
	/// </summary>
	public class ProceedToCheckoutFragment : FragmentModelBase<ProceedToCheckoutMobileViewModel>, AdapterView.IOnItemClickListener
	{
		private System.IDisposable _menu;

		private MvxGridView _listView;
		/// <summary>
		/// Lazily finds the grid and caches it; OnDestroyView clears the cache.
		/// </summary>
		public MvxGridView ListView
		{
			get { return _listView ?? (_listView = this.FindViewById<MvxGridView>(Resource.Id.ListView)); }
		}

		private FlowLayout _menuLayout;
		public FlowLayout MenuLayout
		{
			get { return _menuLayout ?? (_menuLayout = this.FindViewById<FlowLayout>(Resource.Id.MenuLayout)); }
		}

		private FrameLayout _progressBar;
		public FrameLayout ProgressBar
		{
			get { return _progressBar ?? (_progressBar = this.FindViewById<FrameLayout>(Resource.Id.progressBar)); }
		}

		private TextView _loadingMessage;
		public TextView LoadingMessage
		{
			get { return _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.LoadingMessage)); }
		}

		public ProceedToCheckoutFragment(IntPtr javaReference, JniHandleOwnership transfer)
		: base(javaReference, transfer)
		{
		}
		
		public ProceedToCheckoutFragment(ProceedToCheckoutMobileViewModel model, ModelBase parentModel = null)
			: base(Task.FromResult(model), parentModel)
		{
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
		    this.InitBindingContext(inflater);
			return this.AndroidBindingContext.BindingInflate(Resource.Layout.ProceedToCheckoutLayout, container, false);
		}

		public override void OnInitialViewSetup()
		{
			// The listener is attached during view setup, before any model is loaded.
			this.ListView.OnItemClickListener = this;
		}

		/// <summary>
		/// The position is used directly as an index into DataContext.Items, which holds because
		/// the grid's ItemsSource is bound to that same list in the same order.
		/// </summary>
		public void OnItemClick(Android.Widget.AdapterView parent, View view, int position, long id)
		{
			var item = DataContext.Items[position];
			item.Click();
		}

		protected override void OnModelLoadedOnUiThread(ProceedToCheckoutMobileViewModel model)
		{
			// The menu is built from the model before DataContext is set; the returned handle is
			// kept so it can be disposed with the view.
			_menu = MenuHelper.CreateMenu(MenuLayout, model.Menu, true);
			this.DataContext = model;
			
			var set = this.CreateBindingSet<ProceedToCheckoutFragment, ProceedToCheckoutMobileViewModel>();
			set.Bind().For(v => v.BindingLoadingTask).To(m => m.LoadingTask);
			set.Bind(LoadingMessage).To(m => m.LoadingMessage);
			set.Bind(ListView).For(v => v.ItemsSource).To(m => m.Items);
			// This binds Items a second time, to a write-only sink, so the fragment is notified
			// each time the list changes.
			set.Bind().For(v => v.BindingItems).To(m => m.Items);
			set.Apply();
		}
		
		
		/// <summary>
		/// The getter always returns null, so this property only serves as a binding target; the
		/// setter ignores the value.
		/// </summary>
		public IList<ImageCellModel> BindingItems
		{			
			get
			{
				return null;
			}			
			set
			{
				// clear selected item to prevent 'select twice to NOT trigger click'
				this.ListView.SetSelection(-1);
			}
		}

		/// <summary>
		/// The overlay follows isRunning alone: visible while the task runs and gone otherwise,
		/// whatever justStopped says.
		/// </summary>
		protected override void OnLoadingTaskStateChanged(bool isRunning, bool justStopped)
		{
			this.ProgressBar.Visibility = isRunning ? ViewStates.Visible : ViewStates.Gone;
		}
		
		
		private void OnDestroyViewSpecific()
		{
			_menu?.Dispose();
		}
		
		/// <summary>
		/// The menu is disposed first, then the cached views are cleared, and then the base
		/// teardown runs.
		/// </summary>
		public override void OnDestroyView()
		{
			OnDestroyViewSpecific();
			_listView = null;
			_menuLayout = null;
			_progressBar = null;
			_loadingMessage = null;
			base.OnDestroyView();
		}
		
	}
}
