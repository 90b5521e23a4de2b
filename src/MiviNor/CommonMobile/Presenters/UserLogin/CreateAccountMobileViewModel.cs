/*
 * Mobile wrapper around an account-registration view model. Initialize stores the wrapped model
 * and subscribes to its property changes. Each change refreshes the busy state and the register
 * command's availability. A change to the user name, retyped user name or retyped password
 * rebuilds a combined validation message in the wrapped model's Error. Registration and closing
 * are passed on to the wrapped model on background tasks.
 */
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.Interface;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using MiviNor._Stubs;

namespace MiviNor.CommonMobile.Presenters.UserLogin
{
	public class CreateAccountMobileViewModel : ModelBase, IModelWithDalViewModel
	{
		public NavigationBarModel NavigationBarModel => null;
	    public CreateAccountViewModel DalViewModel { get; set; }
	    public IList<ITextFormat> AcceptTermsOfUse { get; private set; }
	    public string OptInToEmailMarketing { get; private set; }
	    public IList<ITextFormat> PrivacyPolicyNotification { get; private set; }

        /// <summary>
        /// Properties whose indexer errors go into the summary, in this order. Error is not listed,
        /// so raising it does not rebuild the summary again.
        /// </summary>
        private readonly static List<string> ValidationSummaryProperties = new List<string>
            {
                nameof(CreateAccountViewModel.UserName),
                nameof(CreateAccountViewModel.RetypedUserName),
                nameof(CreateAccountViewModel.RetypedPassword)
            };

	    public void Initialize(CreateAccountViewModel dalViewModel)
	    {
	        DalViewModel = dalViewModel;
	        SubscribeToDalModelPropertyChanged(DalViewModel);
	    }

	    private ICommand _closeCommand;
	    /// <summary>
	    /// Created on first access and reused after that.
	    /// </summary>
	    public ICommand CloseCommand => 
            _closeCommand ?? (_closeCommand = new SimpleCommand(x => Close()));

	    private SimpleCommand _registerAccountCommand;
	    /// <summary>
	    /// Registration runs as a long-running task so the caller's thread is not held.
	    /// Availability comes from the wrapped model's own command through CanRegister.
	    /// </summary>
	    public SimpleCommand RegisterAccountCommand => 
            _registerAccountCommand ?? (_registerAccountCommand = new SimpleCommand(o => TaskHelper.StartNewLongRunning(() => DalViewModel.RegisterAccountAction(null)), CanRegister));

	    private bool CanRegister(object obj)
	    {
	        return DalViewModel.RegisterAccountCommand.CanExecute(obj);
	    }

	    /// <summary>
	    /// The wrapped model's close task is completed on the UI thread, and its ClosedCommand runs
	    /// on a background task. The returned task is already complete, so awaiting it waits for
	    /// neither.
	    /// </summary>
	    public override Task Close()
	    {
	        base.Close();

	        TaskHelper.BeginInvokeOnUIThread(()=> DalViewModel.ClosePopupWindowTaskCompletionSource.TrySetResult(true));
	        
            TaskHelper.StartNewLongRunning(() =>
            {				
				DalViewModel.ClosedCommand.Execute(null);
            });
            return TaskHelper.CompletedTask;
	    }

        protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.DalPropertyChanged(sender, e);
	        if (e.PropertyName == "IsOverlayVisible")
		        IsBusy = DalViewModel.IsOverlayVisible;

	        // Raised on every change so the register button follows the wrapped command's state.
	        RegisterAccountCommand.RaiseCanExecuteChanged();

            // Other properties stop here. The summary is rebuilt from all three listed properties,
            // not just the changed one, with errors joined by newlines; with no errors it ends as
            // "".
            if (!ValidationSummaryProperties.Contains(e.PropertyName)) return;

	        string summary = "";
            foreach (string propertyName in ValidationSummaryProperties)
            {
                string error = DalViewModel[propertyName];
                if (!string.IsNullOrEmpty(error))
                {
                    if (!string.IsNullOrEmpty(summary)) summary += System.Environment.NewLine;
                    summary += error;
                }
            }

            DalViewModel.Error = summary;
            DalViewModel.RaisePropertyChanged(nameof(DalViewModel.Error));
        }

        /// <summary>
        /// The explicit interface member returns null, not the typed DalViewModel.
        /// </summary>
        IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel => null;
    }
}
