/*
 * Shows a spreadsheet result in an alert dialog whose Yes and No buttons are bound to the model's
 * commands. OnCreateDialog inflates the content into DialogView and registers this fragment as the
 * show listener, and OnShow binds the buttons. Once the model loads, the SpreadSheetView is bound
 * to the model's spreadsheet, and a continuation on the model's close task dismisses the dialog.
 * Any dismissal in turn completes that task with false, so the model and the dialog stay in step
 * whichever side closes first.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MiviNor.CommonMobile.Presenters.CustomTools;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;

namespace MiviNor.UI.Droid.FinalScreens.MessagingCenter
{
	public class SpreadsheetResultsDialog : FragmentModelBase<CustomToolAssembliesMobileViewModel>, IDialogInterfaceOnShowListener
	{
		public SpreadsheetResultsDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public SpreadsheetResultsDialog(Task<CustomToolAssembliesMobileViewModel> model, MobilePresenters.Models.UiModelsBase.ModelBase parentModel = null) : base(model, parentModel) { }
		private SpreadSheetView _spreadSheetLayout;

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			var builder = new AlertDialog.Builder(Activity);

			this.DialogView = AndroidBindingContext.BindingInflate(Resource.Layout.CustomToolsSpreadSheetSecondPopup, null);

			// The click handlers do nothing themselves; the buttons get their commands through the
			// binding made in OnShow.
			builder.SetView(DialogView)
				// Add action buttons
				.SetPositiveButton(Common.ClientLocalizableResources.Resource.Yes, (s, e) =>
				{
					// nothing
				})
				.SetNegativeButton(Common.ClientLocalizableResources.Resource.No, (s, e) =>
				{
					// nothing
				})
				.SetTitle(Common.ClientLocalizableResources.Resource.CustomToolAssemblies);

			var dialog = (Dialog)builder.Create();

			dialog.SetOnShowListener(this);

			return dialog;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Once the dialog has its own content view, the fragment supplies no view of its own;
			// otherwise the base class creates it.
			if (DialogView != null)
			{
				return null;
			} 
			else
			{
				return base.OnCreateView(inflater, container, savedInstanceState);
			}
		}

		public override void OnInitialViewSetup()
		{
		}

		public override void OnResume()
		{
			// Get existing layout params for the window
			base.OnResume();

			// Set layout to wrap content
			if (ShowsDialog)
			{
				// Keeps the window's current width and makes the height wrap the content.
				Dialog.Window.SetLayout((int)Dialog.Window.Attributes.Width, (int)WindowManagerLayoutParams.WrapContent);
			}
		}

		/// <summary>
		/// Runs once the dialog is shown, which is when GetButton can return the alert dialog's
		/// buttons, so the command bindings are made here rather than in OnCreateDialog.
		/// </summary>
		public void OnShow(IDialogInterface dialog)
		{
			var d = (AlertDialog)dialog;
			var okButton = d.GetButton((int)DialogButtonType.Positive);
			var cancelButton = d.GetButton((int)DialogButtonType.Negative);

			var set = this.CreateBindingSet<SpreadsheetResultsDialog, CustomToolAssembliesMobileViewModel>();

			set.Bind(okButton).To(m => m.DalViewModel.YesCommand);

			set.Bind(cancelButton).To(m => m.DalViewModel.NoCommand);

			set.Apply();
		}

		protected override void OnModelLoadedOnUiThread(CustomToolAssembliesMobileViewModel model)
		{
			DataContext = model;

			var set = this.CreateBindingSet<SpreadsheetResultsDialog, CustomToolAssembliesMobileViewModel>();

			set.Bind(SpreadSheetLayout).For(v => v.Model).To(m => m.SpreadSheet);

			set.Apply();

			// The continuation runs on the UI thread; the checks skip Dismiss when the dialog
			// is already gone.
			model.DalViewModel.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(t =>
			{
				if (ShowsDialog && Dialog != null && Dialog.IsShowing)
				{
					Dismiss();
				}
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}

		/// <summary>
		/// TrySetResult leaves the task as it is when it has already completed, such as when its
		/// completion caused this dismissal; the null-conditional skips it when no model was ever
		/// set.
		/// </summary>
		public override void OnDismiss(IDialogInterface dialog)
		{
			//close result window
			this.DataContext?.DalViewModel.ClosePopupWindowTaskCompletionSource.TrySetResult(false);

			base.OnDismiss(dialog);
		}

		private void OnDestroyViewSpecific()
		{
		}

		public SpreadSheetView SpreadSheetLayout => _spreadSheetLayout ?? (_spreadSheetLayout = this.FindViewById<SpreadSheetView>(Resource.Id.spreadSheetLayout));
		/// <summary>
		/// Clears the cached spreadsheet view so a recreated view is looked up again.
		/// </summary>
		public override void OnDestroyView()
		{
			OnDestroyViewSpecific();

			_spreadSheetLayout = null;

			base.OnDestroyView();
		}
	}
}
