using System.Collections.ObjectModel;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor._Stubs;

namespace MiviNor._Stubs
{
    /// <summary>
    /// View model for adding a tool to one of the listed jobs.
    /// </summary>
    public interface IAddToolToViewModel:IAsyncEnabledViewModel
    {
        ObservableCollection<ItemBaseViewModel> Jobs { get; }

        /// <summary>
        /// Receives and stores passed objects.
        /// </summary>
        /// <param name="obj"> Object send with the event (array, string, ...)</param>
        void Enter(object obj = null);
        /// <summary>
        /// Called when navigating away; pairs with Enter.
        /// </summary>
        void Leave();

        string Caption { get; }
        string MessageForUser { get; }
        /// <summary>
        /// Confirmation needs a selected job.
        /// </summary>
        bool CanExecuteConfirm { get; }
        JobItemViewModel SelectedJob { get; set; }
        ICommand ConfirmCommand { get; }
    }
}
