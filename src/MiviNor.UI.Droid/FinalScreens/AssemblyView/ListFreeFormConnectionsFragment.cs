/*
 * Shows the free-form connections as a spreadsheet inside a dialog with a single OK button. When
 * the view model loads, a binding pushes its SpreadSheet into the SpreadSheetView through the
 * SpreadSheet property setter. The dialog can be cancelled with back or by touching outside it.
 * Each dismissal completes the view model's close task with true, so code waiting on that task
 * resumes.
 */
using Android.Content;

using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.MobilePresenters.Presenters.AssemblyView;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;

using MvvmCross.Binding.BindingContext;

namespace MiviNor.UI.Droid.FinalScreens.AssemblyView
{
	internal class ListFreeFormConnectionsFragment : FragmentModelBaseDialog<ListFreeFormConnectionsMobileViewModel>
	{
		#region Native Construction
		public ListFreeFormConnectionsFragment(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
		#endregion 

		public ListFreeFormConnectionsFragment(ListFreeFormConnectionsMobileViewModel model) : base(model) { }

		public override void OnInitialViewSetup()
		{
			SpreadSheetLayout.SetBackgroundResource(Resource.Color.white);
			SpreadSheetLayout.FixOneDpPadding();
		}

		protected override void OnModelLoadedOnUiThread(ListFreeFormConnectionsMobileViewModel model)
		{
			DataContext = model;

			var set = this.CreateBindingSet<ListFreeFormConnectionsFragment, ListFreeFormConnectionsMobileViewModel>();
			set.Bind()
				.For(v => v.SpreadSheet)
				.To(m => m.SpreadSheet);
			set.Apply();
		}

		/// <summary>
		/// Binding target whose two halves differ: the getter reads from the view model, while the
		/// setter writes to the view and leaves DataContext unchanged.
		/// </summary>
		public SpreadSheetModel SpreadSheet
		{
			get
			{
				return DataContext?.SpreadSheet;
			}
			set
			{
				SpreadSheetLayout.Model = value;
			}
		}

		protected override int DialogLayoutResource
		{
			get
			{
				return Resource.Layout.ListFreeFormConnectionsView;
			}
		}

		protected override string DialogTitle
		{
			get
			{
				return MiviNor.Common.ClientLocalizableResources.Resource.FreeFormConnections;
			}
		}

		protected override void SetDialogButtons(Android.App.AlertDialog.Builder builder)
		{
			// The handler is empty because the AlertDialog closes itself after a positive click,
			// which then reaches OnDismiss.
			builder.SetPositiveButton(MiviNor.Common.ClientLocalizableResources.Resource.OK, (o, arg) => { });
		}

		protected override void OnDialogShow(Android.App.AlertDialog dialog)
		{
			dialog.SetCancelable(true);
			dialog.SetCanceledOnTouchOutside(true);
		}

		public override void OnDismiss(IDialogInterface dialog)
		{
			base.OnDismiss(dialog);
			// TrySetResult is used because the close task may already be completed, and then this
			// call does nothing instead of throwing.
			DataContext.DalViewModel.ClosePopupWindowTaskCompletionSource.TrySetResult(true);
		}

		#region Generated Code
		private void OnDestroyViewSpecific()
		{
		}

		public SpreadSheetView SpreadSheetLayout => _spreadSheetLayout ??= this.FindViewById<SpreadSheetView>(Resource.Id.ListFreeFormConnections_SpreadSheetLayout);
		private SpreadSheetView _spreadSheetLayout;

		public override void OnDestroyView()
		{
			OnDestroyViewSpecific();

			// Clearing the cache makes the next SpreadSheetLayout access look the view up again in
			// a recreated view hierarchy.
			_spreadSheetLayout = null;

			base.OnDestroyView();
		}
		#endregion
	}
}
