/*
 * Builds the model behind a payment-account sign-in form. The presenter holds the activity and
 * workflow aggregator and creates one Model per sign-in view model. The Model copies the user id
 * from that view model and pushes edited credentials back into it when LoginAsync runs. It exposes
 * LoginOpenedTask, which resolves true after a login that closed the popup, or false on Cancel.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.MobilePresenters.Models;

namespace MiviNor.MobilePresenters.Presenters.ECommerce
{
    public class PaymentAccountSignInPresenter
    {
        public class Model : NotifyPropertyChangedBase
        {
            private readonly IWorkflowAggregator _workflowAggregator;

            private readonly Activity _activity;

            private string _errorMessage;

            /// <summary>
            /// Backs LoginOpenedTask; whichever of Cancel or a completed login sets it first
            /// decides its value, since TrySetResult ignores later calls.
            /// </summary>
            private TaskCompletionSource<bool> _loginTaskOpenedCompletionSource;

            public ShoppingCartSignInViewModel DalViewModel { get; private set; }
            public ICommand CreateBusinessAccountCommand { get; private set; }

            public string Title
            {
                get
                {
                    return DalViewModel.Title;
                }
            }

            public string Password { get; set; }

            public string UserId { get; set; }

            public string ErrorMessage
            {
                get { return _errorMessage; }
                set
                {
                    // Equal values are ignored so bindings get no change notice when the message
                    // is unchanged.
                    if (value == _errorMessage)
                    {
                        return;
                    }
                    _errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            public Uri CreateBusinessAcccountUri
            {
                get
                {
                    // A new Uri is built on each read; the Uri constructor throws if AccountUrl is
                    // null or not an absolute URI.
                    return new Uri(DalViewModel.AccountUrl);
                }
            }

            public string Logo
            {
                get
                {
                    return DalViewModel.BrandImage.Url;
                }
            }

            public void Cancel()
            {
                _loginTaskOpenedCompletionSource.TrySetResult(false);
            }

            public Task<bool> LoginOpenedTask
            {
                get
                {
                    return _loginTaskOpenedCompletionSource.Task;
                }
            }

            public Model(IWorkflowAggregator workflowAggregator, ShoppingCartSignInViewModel shoppingCartSignInViewModel, Activity activity)
            {
                _loginTaskOpenedCompletionSource = new TaskCompletionSource<bool>();
                _workflowAggregator = workflowAggregator;
                DalViewModel = shoppingCartSignInViewModel;
                _activity = activity;

                CreateBusinessAccountCommand = new SimpleCommand(x => CreateBusinessAccount());
                // The user id is prefilled from the sign-in view model, while the password always
                // starts empty.
                UserId = shoppingCartSignInViewModel.UserId;
                Password = string.Empty;
            }
            public void CreateBusinessAccount()
            {
                _workflowAggregator.OpenUrl(CreateBusinessAcccountUri.ToString());
            }
            /// <summary>
            /// Copies the form's credentials into the sign-in view model and runs its login
            /// command. The result is read from that view model's popup-closing completion source.
            /// If that source has not completed, it returns false and leaves LoginOpenedTask
            /// pending so the form can retry.
            /// </summary>
            public async Task<bool> LoginAsync()
            {
                this.ErrorMessage = string.Empty;
                DalViewModel.Password = Password;
                DalViewModel.UserId = UserId;
                // Reset first so the await below finishes at once when the command does not store
                // a task of its own, instead of awaiting a task left from an earlier attempt.
                DalViewModel.ExecuteAsyncTask = TaskHelper.CompletedTask;
                DalViewModel.LoginCommand.Execute(null);
                await DalViewModel.ExecuteAsyncTask;
                // Copied after the await so the message reflects this attempt; an empty value
                // clears the form's earlier error.
                this.ErrorMessage = DalViewModel.ErrorMessage;
                
                if (DalViewModel.ClosePopupWindowTaskCompletionSource.Task.IsCompleted)
                {
                    _loginTaskOpenedCompletionSource.TrySetResult(true);
                    // Reading Result is non-blocking here because IsCompleted was checked just
                    // above.
                    return DalViewModel.ClosePopupWindowTaskCompletionSource.Task.Result;
                }

                return false;
            }

            /// <summary>
            /// User id is checked before password, so with both empty only the user-id message is
            /// shown.
            /// </summary>
            private bool HasErrors()
            {
                if (string.IsNullOrEmpty(UserId))
                {
                    ErrorMessage = Resource.UserIDcannotBeEmpty;
                    return true;
                }
                if (string.IsNullOrEmpty(Password))
                {
                    ErrorMessage = Resource.PasswordCannotBeEmpty;            
                    return true;
                }

                return false;
            }

        }

        private readonly Activity _activity;

        private readonly IWorkflowAggregator _workflowAggregator;

        public PaymentAccountSignInPresenter(Activity activity, IWorkflowAggregator workflowAggregator)
        {
            _activity = activity;
            _workflowAggregator = workflowAggregator;
        }
        public Model CreateModel(ShoppingCartSignInViewModel shoppingCartSignInViewModel)
        {
            return new Model(_workflowAggregator, shoppingCartSignInViewModel, _activity);
        }
    }
}
