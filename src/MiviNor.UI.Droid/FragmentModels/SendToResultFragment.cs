/*
 * Shows the outcome of a send as three lists: successful jobs, addresses whose users were not
 * found, and failed jobs. It runs either as an AlertDialog, where OnCreateDialog inflates the
 * layout and stores it in DialogView, or as a plain fragment view. Once the model arrives on the
 * UI thread, MvvmCross binds the three collections to setter-only properties that rebuild each
 * list's adapter, visibility and height. It also binds the Close button to the model's command and
 * caption. The dialog closes either from the user or when the model completes its close task.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor._Stubs;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.UI.Droid.FragmentModels
{
	internal class SendToResultFragment : FragmentModelBase<ISendToResultMessages>
	{
		private ListView _successList;
		private LinearLayout _inviteCaptionLayout;
		private TextView _inviteCaption;
		private ListView _inviteList;
		private LinearLayout _errorsCaptionLayout;
		private TextView _errorsCaption;
		private ListView _errorsList;

		/// <summary>
		/// Used by the Android runtime when it wraps an existing Java instance; it does no setup of
		/// its own.
		/// </summary>
		public SendToResultFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// The model is already at hand, so it is wrapped in a completed task for the base class to
		/// load.
		/// </summary>
		public SendToResultFragment(ISendToResultMessages model, ModelBase parentModel = null)
			: base(Task.FromResult(model), parentModel)
		{
		}

		public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			var builder = new AlertDialog.Builder(Activity);
			InitBindingContext(Activity.LayoutInflater);

			var dialogView = AndroidBindingContext.BindingInflate(Resource.Layout.view_fragment_send_to_result, null);
			// The click handler is empty because the button's action comes from the ClosedCommand
			// binding made once the model loads. The single-space title makes the AlertDialog keep
			// a title area, so the real title set later can show.
			builder.SetView(dialogView)
				.SetNegativeButton(ClientLocalizableResources.Resource.Close, (s, e) =>
				                   {
					               }).SetTitle(" ");
			var res = (Dialog)builder.Create();
			// Any dismissal, including back press or tapping outside, runs the model's
			// ClosedCommand through DialogOnDismissEvent.
			res.DismissEvent += DialogOnDismissEvent;
			DialogView = dialogView;

			return res;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// In dialog mode the dialog already holds its own inflated view, so returning null
			// keeps the fragment from adding a second copy.
			if(DialogView != null)
				return null;

			InitBindingContext(inflater);

			return AndroidBindingContext.BindingInflate(Resource.Layout.view_fragment_send_to_result, container, false);
		}

		public override void OnInitialViewSetup()
		{
			InviteCaption.Text = ClientLocalizableResources.Resource.UserNotFoundErrorMsg;
			ErrorsCaption.Text = ClientLocalizableResources.Resource.ErrorsOccurred;
		}

		protected override void OnModelLoadedOnUiThread(ISendToResultMessages model)
		{
			DataContext = model;
			// The scheduler is taken from the UI thread this method runs on, so Dismiss runs there
			// once the model completes its close task.
			DataContext.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(t => Dismiss(), TaskScheduler.FromCurrentSynchronizationContext());
			var rootSet = this.CreateBindingSet<SendToResultFragment, ISendToResultMessages>();


			rootSet.Bind().For(v => v.BindingSuccesses).To(m => m.SuccessfulSendJobList);
			rootSet.Bind().For(v => v.BindingInvites).To(m => m.UserNotFoundEmailList);
			rootSet.Bind().For(v => v.BindingErrors).To(m => m.SendJobErrorList);

			Dialog.SetTitle(DataContext.Title);
			// Dialog is expected to be the AlertDialog built in OnCreateDialog; its negative
			// button is bound to the model's command and caption.
			var setButton = ((AlertDialog)Dialog).GetButton((int)DialogButtonType.Negative);
			rootSet.Bind(setButton).To(m => m.ClosedCommand);
			rootSet.Bind(setButton).For(v => v.Text).To(m => m.CloseCancelBtnCaption);

			rootSet.Apply();
		}

		/// <summary>
		/// Binding target only: the getter returns null and the setter turns the collection into
		/// the list's adapter. A null or empty collection hides the list. More than three items cap
		/// it at 100 dp so it scrolls, so five items give 100 dp while two wrap their content.
		/// </summary>
		public ObservableCollection<RequestResultMessageViewModel> BindingSuccesses
		{
			get
			{
				return null;
			}
			set
			{
				SuccessList.Adapter = new FinalScreens.MessagingCenter.ResultDisplayAdapter(value);
				SuccessList.Visibility = (value?.Count ?? 0) > 0 ? ViewStates.Visible : ViewStates.Gone;
				SuccessList.LayoutParameters.Height = (value?.Count ?? 0) > 3 ? ViewHelper.DpToPx(100) : ViewGroup.LayoutParams.WrapContent;
			}
		}

		/// <summary>
		/// Same rules as BindingSuccesses, but the 'user not found' caption row is shown or hidden
		/// together with the list.
		/// </summary>
		public ObservableCollection<UserNotFoundInfoViewModel> BindingInvites
		{
			get
			{
				return null;
			}
			set
			{
				InviteList.Adapter = new UserNotFoundInfoAdapter(value);
				InviteCaptionLayout.Visibility = InviteList.Visibility = (value?.Count ?? 0) > 0 ? ViewStates.Visible : ViewStates.Gone;
				InviteList.LayoutParameters.Height = (value?.Count ?? 0) > 3 ? ViewHelper.DpToPx(100) : ViewGroup.LayoutParams.WrapContent;
			}
		}

		/// <summary>
		/// Same rules for failed jobs, with the errors caption row toggled along with the list.
		/// </summary>
		public ObservableCollection<RequestResultMessageViewModel> BindingErrors
		{
			get
			{
				return null;
			}
			set
			{
				ErrorsList.Adapter = new FinalScreens.MessagingCenter.ResultDisplayAdapter(value);
				ErrorsCaptionLayout.Visibility = ErrorsList.Visibility = (value?.Count ?? 0) > 0 ? ViewStates.Visible : ViewStates.Gone;
				ErrorsList.LayoutParameters.Height = (value?.Count ?? 0) > 3 ? ViewHelper.DpToPx(100) : ViewGroup.LayoutParams.WrapContent;
			}
		}

		#region EventHandlers
		private void DialogOnDismissEvent(object sender, EventArgs e)
		{
			// DataContext is null when the dialog is dismissed before the model has loaded, and
			// then nothing runs.
			DataContext?.ClosedCommand.Execute(null);
		}
		#endregion

		private void OnDestroyViewSpecific()
		{
		}

		#region Views

		public ListView SuccessList
		{
			get
			{
				return _successList ?? (_successList = this.FindViewById<ListView>(Resource.Id.lv_suceeded));
			}
		}

		public LinearLayout InviteCaptionLayout
		{
			get
			{
				return _inviteCaptionLayout ?? (_inviteCaptionLayout = this.FindViewById<LinearLayout>(Resource.Id.ly_UserNotFound));
			}
		}

		public TextView InviteCaption
		{
			get
			{
				return _inviteCaption ?? (_inviteCaption = this.FindViewById<TextView>(Resource.Id.tv_UserNotFound));
			}
		}

		public ListView InviteList
		{
			get
			{
				return _inviteList ?? (_inviteList = this.FindViewById<ListView>(Resource.Id.lv_userNotFound));
			}
		}

		public LinearLayout ErrorsCaptionLayout
		{
			get
			{
				return _errorsCaptionLayout ?? (_errorsCaptionLayout = this.FindViewById<LinearLayout>(Resource.Id.ly_ErrorsOccured));
			}
		}

		public TextView ErrorsCaption
		{
			get
			{
				return _errorsCaption ?? (_errorsCaption = this.FindViewById<TextView>(Resource.Id.tv_ErrorsOccured));
			}
		}

		public ListView ErrorsList
		{
			get
			{
				return _errorsList ?? (_errorsList = this.FindViewById<ListView>(Resource.Id.lv_failed));
			}
		}
		#endregion

		public override void OnDestroyView()
		{
			OnDestroyViewSpecific();
			// The view getters cache their lookups; clearing them makes a recreated view be looked
			// up again instead of reusing views from the destroyed layout.
			_successList = null;
			_inviteCaptionLayout = null;
			_inviteCaption = null;
			_inviteList = null;
			_errorsCaptionLayout = null;
			_errorsCaption = null;
			_errorsList = null;
			base.OnDestroyView();
		}
	}
}
