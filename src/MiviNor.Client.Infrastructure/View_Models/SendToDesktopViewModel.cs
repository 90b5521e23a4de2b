/*
 * Contracts for the popup that shows the results of sending to other users. ISendToResultMessages
 * sorts the outcomes into three observable lists: successful sends, emails with no matching user,
 * and errors. It also offers invite and close commands, a title and a button caption. From the
 * base view model it gets a task completion source that completes when the popup closes, and it
 * adds a method to reset that source. ISendToDesktopModel adds a contact list, an error message
 * and flags that decide whether results and an overlay are shown.
 */
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.Generic;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.View_Models.Message;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Views;
using MiviNor.Client.ServicesInterface.Types;
using MiviNor.DataContractsInterface;

namespace MiviNor.Client.Infrastructure.View_Models
{
    public interface ISendToResultMessages:INotifyPropertyChanged, MiviNor._Stubs.IViewModelBase        
    {      
        #region Properties

        ObservableCollection<RequestResultMessageViewModel> SuccessfulSendJobList { get; }

        ObservableCollection<UserNotFoundInfoViewModel> UserNotFoundEmailList { get; }

        ObservableCollection<RequestResultMessageViewModel> SendJobErrorList { get; }

        ICommand SendInviteCommand { get; }

        ICommand ClosedCommand { get; }

        string Title { get; }
        string CloseCancelBtnCaption { get; }

        #endregion

        #region Methods

        /// <summary>
        /// A TaskCompletionSource can complete only once, so a new one is needed before the popup's
        /// closing can be awaited again.
        /// </summary>
        void ResetClosePopupWindowTaskCompletionSource();

        #endregion
    }

    public interface ISendToDesktopModel : ISendToResultMessages
    {
        #region Properties

        List<string> ContactsSource { get; }
        string ErrorMessage { get; }

        /// <summary>
        /// Gets if the popup window with the send to users result should be shown or not.
        /// </summary>
        bool CanDisplayResults {get;}

        bool IsOverlayVisible { get; }

        #endregion
    }
}
