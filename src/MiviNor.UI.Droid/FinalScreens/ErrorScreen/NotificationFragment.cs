/*
 * Shows an error notification for a NotificationScreenViewModel, either as an alert dialog or as
 * an inline view. OnCreateDialog builds the alert and stores its inflated layout in DialogView.
 * That field then decides the other paths: OnCreateView returns no view of its own, and
 * OnModelLoadedOnUiThread writes the message into the dialog layout instead of revealing the
 * inline retry button.
 */
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using MiviNor.CommonMobile;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Helpers;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.UI.Droid.Infrastructure;
using DialogClickEventArgs = Android.Content.DialogClickEventArgs;
using MiviNor.UI.Droid.Extensions;
using Android.Views.InputMethods;
using Android.Content;

namespace MiviNor.UI.Droid.FinalScreens.ErrorScreen
{
	internal class NotificationFragment : FragmentModelBase<NotificationScreenViewModel>
	{
		/// <summary>
		/// The model is wrapped in an already completed task, so ModelTask.Result does not wait.
		/// </summary>
		public NotificationFragment(NotificationScreenViewModel model) : base(Task.FromResult(model), (ModelBase)null) {}
        
		public override void OnInitialViewSetup() {}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			AlertDialog.Builder dialogBuilder = new AlertDialog.Builder(Activity);
			View view = Activity.LayoutInflater.Inflate(Resource.Layout.NotificationDialog, null);
			dialogBuilder.SetView(view)
				.SetTitle(MiviNor.Common.ClientLocalizableResources.Resource.Error);

			// A null or faulted ModelTask is checked before Result is read, falling back to an OK
			// button that only dismisses.
			bool hasTryAgain = ModelTask != null && !ModelTask.IsFaulted && ModelTask.Result.ShowTryAgain;
			if (hasTryAgain)
			{
				dialogBuilder.SetPositiveButton(ModelTask.Result.TryAgainCaption, (sender, args) => ModelTask.Result.TryAgain());
			}
			else
			{
				dialogBuilder.SetPositiveButton(MiviNor.Common.ClientLocalizableResources.Resource.OK,
					(sender, args) => Dismiss());
			}

			AlertDialog retVal = dialogBuilder.Create();

			// With a retry action, tapping outside does not cancel the dialog, so the user has to
			// press the button.
			if (hasTryAgain)
				retVal.SetCanceledOnTouchOutside(false);

			DialogView = view;
			return retVal;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Once DialogView is set, returning null leaves the dialog's own layout as the only
			// content.
			if (DialogView != null)
				return null;

			return ApplicationHelper.CreateNotificationMessageView(ModelTask.Result.NotificationViewModel, inflater, container, false);
		}

		protected override void OnModelLoadedOnUiThread(NotificationScreenViewModel model)
		{
			//show message
			if (DialogView != null)
			{
				NotificationMessage.Text = model.NotificationViewModel.Message;
			}
			else
			{
				//show retry button if required
				if (model.ShowTryAgain)
				{
					var retryBtn = FragmentView.FindViewById<Android.Widget.Button>(Android.Resource.Id.Button1);
					retryBtn.Visibility = ViewStates.Visible;
					retryBtn.Text = model.TryAgainCaption;
					// The click handler goes through WeakEventManager, which passes the fragment
					// in as frag.
					WeakEventManager.SetAnyHandler<NotificationFragment>(this,
						h => retryBtn.Click += h, 
						h => retryBtn.Click -= h,
						(frag, sender, e) => frag.ModelTask.Result.TryAgain());
				}
			}
		}

		void OnDestroyViewSpecific()
		{
		}

		Android.Widget.TextView _notificationMessage;
		public Android.Widget.TextView NotificationMessage => _notificationMessage
			?? (_notificationMessage = this.FindViewById<Android.Widget.TextView>(Resource.Id.notificationMessage));

		public override void OnDestroyView()
		{
			OnDestroyViewSpecific();
			// Clearing the cached TextView makes NotificationMessage look it up again in a
			// recreated view.
			_notificationMessage = null;

			base.OnDestroyView();
		}
	}
}
