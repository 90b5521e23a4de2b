/*
 * Shows orders in a spreadsheet grid with a progress overlay and a top menu. View references are
 * looked up once and cached, and the cache is cleared when the view is destroyed. When the model
 * loads, the grid is sized, double taps are routed to the model and the bindings are applied. The
 * export button's action is then wrapped in a write-permission check, and the menu is built. The
 * menu handle is disposed with the view.
 */
#pragma warning disable 1591

namespace MiviNor.UI.Droid.FinalScreens.ECommerce
{
	using System;
	using System.Threading.Tasks;
	using Android.OS;
	using Android.Runtime;
	using Android.Views;
	using UI.Droid.Infrastructure;
	using MiviNor.CommonMobile.Presenters.MyShop;
	using MiviNor.MobilePresenters.Models.UiModelsBase;
	using UI.Droid.Extensions;
	using System.Threading.Tasks;
	using Android.Widget;
	using Android.Support.V4.Widget;
	using MiviNor.CommonMobile.Presenters.Jobs;
	using MiviNor.Client.Infrastructure.View_Models.Order;
	using MiviNor.Common;
	using MiviNor.CommonMobile.Helpers;
	using System.Collections.Generic;
	using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;
	using MvvmCross.Binding.BindingContext;

	internal class OrdersCollectionFragment : FragmentModelBase<OrderCollectionMobileViewModel>
	{
		/// <summary>
		/// Holds the handle returned by MenuHelper.CreateMenu, disposed in OnDestroyViewSpecific.
		/// </summary>
		private System.IDisposable _menu;

		private FlowLayout _menuLayoutTop;
		/// <summary>
		/// Lazily finds the view and caches it; OnDestroyView resets the cache so the next view
		/// hierarchy is searched again.
		/// </summary>
		public FlowLayout MenuLayoutTop
		{
			get { return _menuLayoutTop ?? (_menuLayoutTop = this.FindViewById<FlowLayout>(Resource.Id.MenuLayoutTop)); }
		}

		private SpreadSheetView _spreadSheetLayout;
		public SpreadSheetView SpreadSheetLayout
		{
			get { return _spreadSheetLayout ?? (_spreadSheetLayout = this.FindViewById<SpreadSheetView>(Resource.Id.SpreadSheetLayout)); }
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
		
		public OrdersCollectionFragment(IntPtr javaReference, JniHandleOwnership transfer)
		: base(javaReference, transfer)
		{
		}
		
		public OrdersCollectionFragment(Task<OrderCollectionMobileViewModel> model, ModelBase parentModel = null)
			: base(model, parentModel)
		{
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
		    this.InitBindingContext(inflater);
			return this.AndroidBindingContext.BindingInflate(Resource.Layout.OrderCollectionFragment, container, false);
		}

		public override void OnInitialViewSetup()
		{
			this.SpreadSheetLayout.SetBackgroundResource(Resource.Drawable.technical_data_list_backgound);
			// The background is set first and the padding is adjusted afterwards for the same
			// grid.
			ViewHelper.FixOneDpPadding(SpreadSheetLayout);
		}

		protected override void OnModelLoadedOnUiThread(OrderCollectionMobileViewModel model)
		{
			SpreadSheetLayout.StretchColumn = 2;
			// Caps the three name columns at 300 dp each, converted to pixels for the current
			// screen density, so long names cannot widen the grid without limit.
			SpreadSheetLayout.ColumnMaxWidths = new Dictionary<int, int>
			{
				{(int)OrderCollectionGridColumn.CustomerName, ViewHelper.DpToPx(300f)},
				{(int)OrderCollectionGridColumn.DistributorName, ViewHelper.DpToPx(300f)},
				{(int)OrderCollectionGridColumn.ShipToName, ViewHelper.DpToPx(300f)}
			};

			// Any row double tap is passed to the model without row information, so the model must
			// already know which row is selected.
			SpreadSheetLayout.RowDoubleClickOverride += () => { model.OnItemDoubleTap(); };

			// DataContext is set before the binding set is created and applied, so the bindings
			// resolve against this model.
			this.DataContext = model;
			
			var bindingSet = this.CreateBindingSet<OrdersCollectionFragment, OrderCollectionMobileViewModel>();
			
			bindingSet.Bind(ProgressBar).For("Visible").To(m => m.DalViewModel.IsBusy);
			bindingSet.Bind(LoadingMessage).To(m => m.DalViewModel.WaitMessage);

			bindingSet.Bind(SpreadSheetLayout).For(v => v.Model).To(m => m.SpreadSheet);
			// The grid is hidden only when it has no items and nothing is loading; during a load
			// it stays visible even while still empty.
			bindingSet.Bind(SpreadSheetLayout).For("Visible").To("Or(Not(IsItemsSourceEmpty), DalViewModel.IsBusy)");

			bindingSet.Apply();

			// The original action is captured first, so the wrapper can call it after the
			// permission check instead of calling itself.
			var oldFunc = this.DataContext.OrdersExportBtn.Action;
			this.DataContext.OrdersExportBtn.Action = async () =>
			{
				// If write permission is refused, a toast is shown and the export is skipped
				// entirely.
				if (!await PermissionManager.AssertWritePermission(this.Activity))
				{
					Toast.MakeText(this.Activity, ClientLocalizableResources.Resource.DownloadError, ToastLength.Long).Show();
					return;
				}

				// The original export task is started and not awaited, so the button handler
				// returns at once.
				TaskHelper.AndDoNothing(oldFunc());
			};

			_menu = MenuHelper.CreateMenu(this.MenuLayoutTop, this.DataContext.Menu, true);
		}
		
		private void OnDestroyViewSpecific()
		{
			_menu?.Dispose();
		}
		
		/// <summary>
		/// The menu is disposed before the cached views are cleared, and both happen before the
		/// base teardown.
		/// </summary>
		public override void OnDestroyView()
		{
			OnDestroyViewSpecific();
			_menuLayoutTop = null;
			_spreadSheetLayout = null;
			_progressBar = null;
			_loadingMessage = null;
			base.OnDestroyView();
		}
		
	}
}
