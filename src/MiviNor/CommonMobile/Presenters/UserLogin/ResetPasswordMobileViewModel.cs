/*
 * Mobile wrapper around a reset-password view model. Email reads and writes through to the wrapped
 * model and refreshes the send button and the command state. EmailMe and Closed pass on to the
 * wrapped commands. Initialize hooks the wrapped model's close task so the property-change
 * subscription is dropped once the popup closes.
 */
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using System.ComponentModel;
using System.Threading.Tasks;
using MiviNor._Stubs;

namespace MiviNor.CommonMobile.Presenters.UserLogin
{
	public class ResetPasswordMobileViewModel : ModelBase, IModelWithDalViewModel
	{
		private IMessageBox _messageBox;

        public NavigationBarModel NavigationBarModel => null;
        public ResetPasswordViewModel DalViewModel { get; set; }

        public string Email
		{
			get => DalViewModel.Email;
            set
			{
			    // An unchanged value returns before any notification is raised.
			    if (value == DalViewModel.Email) return;

			    DalViewModel.Email = value;

				OnPropertyChanged(nameof(Email));
                // The send button's state comes from the command's CanExecute, so it is re-raised
                // with Email, and the command is told to re-query.
                OnPropertyChanged(nameof(IsSendButtonEnabled));
                ((SimpleCommand)DalViewModel.EmailMeCommand).RaiseCanExecuteChanged();
			}
		}

		public string Error => DalViewModel.ErrorMessage;

		public bool IsSendButtonEnabled => DalViewModel.EmailMeCommand.CanExecute(null);

		/// <summary>
		/// Completing the close task and running ClosedCommand both happen on a background task, so
		/// Closed returns before either has run.
		/// </summary>
		public void Closed()
		{
            TaskHelper.StartNewLongRunning(() =>
            {
	            DalViewModel.ClosePopupWindowTaskCompletionSource.TrySetResult(true);
				DalViewModel.ClosedCommand.Execute(null);
            });
		}

		/// <summary>
		/// The command runs synchronously, and the method always returns a completed false whatever
		/// the outcome.
		/// </summary>
		public Task<bool> EmailMe()
		{
			DalViewModel.EmailMeCommand.Execute(null);
            return TaskHelper.FromResult(false);            
		}

	    public ResetPasswordMobileViewModel(IMessageBox messageBox)
		{
			_messageBox = messageBox;
		}
        
		public void Initialize(ResetPasswordViewModel dalViewModel)
		{
			DalViewModel = dalViewModel;
            // The continuation is registered before subscribing. It calls
            // _unsubscribePropertyChanged once and then clears it, so it cannot run twice.
            DalViewModel.ClosePopupWindowTaskCompletionSource.Task.ContinueWithSynchronously(x =>
            {
                if (_unsubscribePropertyChanged != null)
                {
                    _unsubscribePropertyChanged();
                    _unsubscribePropertyChanged = null;
                }
            });

			SubscribeToDalModelPropertyChanged(dalViewModel);
		}
        
        protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs arg3)
		{
			base.DalPropertyChanged(sender, arg3);

			// Only the overlay flag is mirrored, into IsBusy.
			if (arg3.PropertyName == "IsOverlayVisible")
			    IsBusy = DalViewModel.IsOverlayVisible;			
		}

        IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel => null;
    }
}
