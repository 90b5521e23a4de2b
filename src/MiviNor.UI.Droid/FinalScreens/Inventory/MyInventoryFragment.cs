/*
 * Shows the inventory screen: it inflates a bound layout, first shows a progress overlay with a
 * loading text, and once the view model arrives builds the menu, sizes the spreadsheet and binds
 * busy state, wait message and spreadsheet data. The model's ShowDownloadMenu event opens a
 * download dialog. OnDestroyView undoes that work: it disposes the menu, unsubscribes from the
 * event and clears the cached view references so the lazy properties look them up again in the
 * next inflated view.
 */
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.MobilePresenters.Presenters.Inventory;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using System.Collections.Generic;
using Android.Renderscripts;
using Android.Widget;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.MobilePresenters.Presenters.AssemblyView;
using MiviNor.UI.Droid.Extensions;
using MiviNor.Common.ClientLocalizableResources;
using MvvmCross.Binding.BindingContext;

namespace MiviNor.UI.Droid.FinalScreens.Inventory
{
	public class MyInventoryFragment : FragmentModelBase<MyInventoryMobileViewModel>
	{
		private IDisposable _menuHelper;
		private FlowLayout _menuLayout;
		private SpreadSheetView _spreadSheetLayout;
		private FrameLayout _progressBar;
		private TextView _loadingMessage;
		public MyInventoryFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public MyInventoryFragment(Task<MyInventoryMobileViewModel> model, ModelBase parentModel = null) : base(model, parentModel)
		{
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			InitBindingContext(inflater);

			// The view is inflated without a parent; the fragment system attaches the returned
			// view to the container.
			return AndroidBindingContext.BindingInflate(Resource.Layout.fragment_myinventory, null);
		}

		public override void OnInitialViewSetup()
		{
			ProgressBar.Visibility = ViewStates.Visible;
			LoadingMessage.Text = Resource.LoadingData;
		}

		protected override void OnModelLoadedOnUiThread(MyInventoryMobileViewModel model)
		{
			// The returned disposable is kept so OnDestroyViewSpecific can release the menu when
			// the view goes away.
			_menuHelper = MenuHelper.CreateMenu(MenuLayout, model.Menu);

			// Only column 1 stretches, and the dictionary caps that column at 250 dp, converted to
			// pixels.
			SpreadSheetLayout.StretchColumn = 1;
			SpreadSheetLayout.ColumnMaxWidths =
				new Dictionary<int, int> {{1, ViewHelper.DpToPx(250)}};

			// DataContext is set before the binding set is applied, so the bindings resolve their
			// paths against this model.
			DataContext = model;

			var set = this.CreateBindingSet<MyInventoryFragment, MyInventoryMobileViewModel>();
			set.Bind(ProgressBar).For("Visible").To(m => m.DalViewModel.IsBusy);
			set.Bind(LoadingMessage).For(v => v.Text).To(m => m.DalViewModel.WaitMessage);
			set.Bind(SpreadSheetLayout).For(v => v.Model).To(m => m.SpreadSheet);

			set.Apply();

			// This subscription is removed in OnDestroyViewSpecific, so a destroyed view does not
			// keep receiving menu requests.
			model.ShowDownloadMenu += ModelOnShowDownloadMenu;
		}

		public override void OnDestroyView()
		{
			// The menu and event cleanup runs before the cached views are cleared and before the
			// base teardown.
			OnDestroyViewSpecific();
			// Clearing these caches makes MenuLayout and the other lazy properties call
			// FindViewById again, this time against the recreated view.
			_menuLayout = null;
			_spreadSheetLayout = null;
			_progressBar = null;
			_loadingMessage = null;
			base.OnDestroyView();
		}

		private void OnDestroyViewSpecific()
		{
			_menuHelper?.Dispose();
			// DataContext is null when the model never loaded; in that case no handler was
			// attached.
			if (DataContext != null) DataContext.ShowDownloadMenu -= ModelOnShowDownloadMenu;
		}

		private void ModelOnShowDownloadMenu(object sender, ShowDownloadMenuEventArgs e)
		{
			// A new dialog is built for each request and tied to the hosting Activity.
			var downloadModelDialog = new DownloadModelDialog(Activity);
			downloadModelDialog.Show(e.MenuItems);
		}

		/// <summary>
		/// Each view is found once by id and then cached in its backing field until OnDestroyView
		/// clears it.
		/// </summary>
		public FlowLayout MenuLayout => _menuLayout ?? (_menuLayout = this.FindViewById<FlowLayout>(Resource.Id.MenuLayout));
		public SpreadSheetView SpreadSheetLayout => _spreadSheetLayout ?? (_spreadSheetLayout = this.FindViewById<SpreadSheetView>(Resource.Id.MyInventoryLayout));
		public FrameLayout ProgressBar => _progressBar ?? (_progressBar = this.FindViewById<FrameLayout>(Resource.Id.progressBar));
		public TextView LoadingMessage => _loadingMessage ?? (_loadingMessage = this.FindViewById<TextView>(Resource.Id.LoadingMessage));
	}
}
