/*
 * Adapts a sign-in model for a mobile view. Initialize stores the model, subscribes to its
 * property changes and keeps the returned unsubscribe action; a continuation on the popup close
 * task runs that action once and clears the busy flag. DalPropertyChanged mirrors overlay
 * visibility into IsBusy and records only changed error messages. Initialize must run before any
 * change notifications are handled.
 */
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using System;
using System.ComponentModel;
using MiviNor._Stubs;

namespace MiviNor.CommonMobile.Presenters.UserLogin
{
	public class SignInMobileViewModel : ModelBase, IModelWithDalViewModel
	{
		private IMessageBox _messageBox;
		/// <summary>
		/// Set by Initialize and cleared by the close continuation, so the subscription is removed
		/// at most once.
		/// </summary>
		private Action _unsubscribe;
		private string _errorMessage;

        public NavigationBarModel NavigationBarModel => null;
        public SignInViewModel DalViewModel { get; set; }
        public bool AllowGuestUser => false;   
		
		public SignInMobileViewModel(IMessageBox messageBox)
		{
			_messageBox = messageBox;
		}

		public void Initialize(SignInViewModel dalViewModel)
		{
			DalViewModel = dalViewModel;
            // When the popup closes, stops listening to the model once and clears the busy flag.
            DalViewModel.ClosePopupWindowTaskCompletionSource.Task.ContinueWithSynchronously(x =>
			{
				if (_unsubscribe != null)
				{
					_unsubscribe();
					_unsubscribe = null;
				}

				IsBusy = false;
			});
		    this._unsubscribe = SubscribeToDalModelPropertyChanged(dalViewModel);
        }
		

		protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs arg3)
		{
			base.DalPropertyChanged(sender, arg3);

			if (arg3.PropertyName == "IsOverlayVisible")
			{
				IsBusy = DalViewModel.IsOverlayVisible;

				// Starting a sign-in attempt clears the previous error message.
				if (IsBusy)
					DalViewModel.ErrorMessage = null;
			}

			// Overlay changes also end here, since their property name differs from ErrorMessage.
			if (arg3.PropertyName != "ErrorMessage") return;

		    // Only records a changed message; the lock guards against concurrent notifications.
		    lock (this)
		    {
                if (_errorMessage == DalViewModel.ErrorMessage)
                    return;
                _errorMessage = DalViewModel.ErrorMessage;
            }
		}

        /// <summary>
        /// The interface member returns null; the typed DalViewModel holds the model in use.
        /// </summary>
        IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel => null;
    }
}
