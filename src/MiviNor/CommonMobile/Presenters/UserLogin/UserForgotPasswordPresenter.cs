/*
 * Backs the forgot-password popup. The presenter creates a Model bound to the session and the
 * workflow, and the model's e-mail decides whether sending is allowed. EmailMe asks the session to
 * reset the password on a background task and turns the outcome into either a confirmation dialog
 * or an Error text. Closed reopens the sign-in popup before completing the task the caller waits
 * on.
 */
using System;
using System.Security.Authentication;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.View;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core.Helpers;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Models;
using MiviNor.Common.Helpers;
using IMessageBox = MiviNor.Client.Infrastructure.View.IMessageBox;

namespace MiviNor.CommonMobile.Presenters.UserLogin
{
    public class UserForgotPasswordPresenter
    {
        private readonly IWorkflowAggregator _workflowAggregator;
        private readonly ISession _session;

        
        public UserForgotPasswordPresenter(ISession session, IWorkflowAggregator workflowAggregator)
        {
            _workflowAggregator = workflowAggregator;
            _session = session;
        }

        public Model CreateModel(TaskCompletionSource<bool> taskDialogFinished)
        {
			Logger.Log.Info("UserForgotPassword popup");
            return new Model(_session, _workflowAggregator, taskDialogFinished);
        }

        public class Model : NotifyPropertyChangedBase
        {
            private readonly TaskCompletionSource<bool> _taskDialogFinished;
            private string _error;
            private string _email;
            private IWorkflowAggregator _workflowAggregator;

            public string Email
            {
                get { return _email; }
                set
                {
                    // Equal values return early so no events fire; a change also raises
                    // IsSendButtonEnabled because that property is derived from Email.
                    if (value == _email)
                        return;
                    _email = value;
                    OnPropertyChanged("Email");
                    OnPropertyChanged("IsSendButtonEnabled");
                }
            }

            public string Error
            {
                get { return _error; }
                internal set
                {
                    if (value == _error)
                        return;
                    _error = value;
                    OnPropertyChanged("Error");
                }
            }

            public bool IsSendButtonEnabled
            {
                // Computed on every read from the current e-mail, so it has no backing field.
                get { return ValidationsHandler.IsValidEmail(Email); }
            }

            internal ISession Session { get; set; }

            public Model(ISession session, IWorkflowAggregator workflowAggregator, TaskCompletionSource<bool> taskDialogFinished)
            {
                _workflowAggregator = workflowAggregator;
                _taskDialogFinished = taskDialogFinished;
                Session = session; 
            }

            public Task<bool> EmailMe()
            {
                Logger.Log.Info("UserForgotPassword.EmailMe");
	            // Cleared on the calling thread before the request starts, so an earlier error
	            // does not stay visible while the new attempt runs.
	            Error = "";

				return Task.Factory.StartNew(() =>
				{
					try
					{
						var operationResult = Session.ResetUserPassword(Email);
                        // Result codes map to outcomes: Success leads to true, InvalidDataPase
                        // sets a user-not-found message, and any other code is wrapped in an
                        // AuthenticationException named after the code and turned into its message
                        // text, leading to false.
                        switch (operationResult.UserOperationResult)
                        {
                            case UserOperationResult.Success:
                                break;
                            case UserOperationResult.InvalidDataPase:
                                Error = Resource.UserNotFoundToResetPassword;
                                break;
                            default:
                                var exception = new AuthenticationException(operationResult.UserOperationResult.ToString());
                                Error = DataHelper.GetAuthenticationExceptionMessages(exception);
                                break;
                        }

                        if (operationResult.UserOperationResult == UserOperationResult.Success)
                        {
                            // Wait blocks the background task until the dialog returns, so the
                            // returned task completes only after the confirmation is dismissed.
                            _workflowAggregator.ApplicationContext.GetExportedService<IMessageBox>().Show(Resource.PasswordResetSuccessful, Resource.ForgotPassword, System.Windows.MessageBoxButton.OK).Wait();
                            return true;
                        }

                        return false;
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the reset or the dialog is logged and becomes the
                        // Error text, and the task completes with false instead of faulting.
                        Error = Bootstrapper.GetErrorTextAndLog(ex, String.Empty);
                        return false;
                    }
				});
            }

            public void Closed()
            {
                // The dialog task is completed with true only after ShowSignInPopup's task
                // finishes; SetResult throws InvalidOperationException if the source was already
                // completed, so a second Closed call fails.
                _workflowAggregator.ShowSignInPopup().ContinueWithSynchronously(x => _taskDialogFinished.SetResult(true));
            }
        }
    }
}
