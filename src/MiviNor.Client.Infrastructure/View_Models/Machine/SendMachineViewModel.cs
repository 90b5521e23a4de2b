using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.Helpers;
using MiviNor.Data;
using MiviNor.DataContractsInterface.NcMachine;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.Provider;

namespace MiviNor.Client.Infrastructure.View_Models.Machine
{
    /// <summary>
    /// The dialog that sends an NC machine to other users by e-mail. OK hands EmailAddressesList and
    /// EmailMessage to the sender; its results come back through HandleSendMachineResults, and an
    /// unknown recipient can then be invited through SendUserInvite.
    /// </summary>
    public class SendMachineViewModel : OkCancelDialogViewModel
    {
        private readonly IContext _context;
        private readonly ClientAppPrivateLabel _privateLabel;
        private string _emailAddresses;

        public event Action<IInviteUserRequest> SendUserInvite;

        public SendMachineViewModel(IContext context, ClientAppPrivateLabel privateLabel)
        {
            _context = context;
            _privateLabel = privateLabel;
            SuccessfulSendList = new ObservableCollection<RequestResultMessageViewModel>();
            SendErrorList = new ObservableCollection<RequestResultMessageViewModel>();
            UserNotFoundEmailList = new ObservableCollection<UserNotFoundInfoViewModel>();
        }

        public string EmailAddresses
        {
            get { return _emailAddresses; }
            set
            {
                _emailAddresses = value;
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        public List<string> EmailAddressesList =>
            (EmailAddresses?.Replace(";", ",").SplitCsv().Where(s => !s.IsNullOrEmptyOrWhiteSpace()).Distinct().ToList()) ?? new List<string>();

        public string EmailMessage { get; set; }

        public ObservableCollection<RequestResultMessageViewModel> SuccessfulSendList { get; }
        public ObservableCollection<RequestResultMessageViewModel> SendErrorList { get; }
        public ObservableCollection<UserNotFoundInfoViewModel> UserNotFoundEmailList { get; }

        /// <summary>OK sends, so it needs at least one address and every address valid.</summary>
        public override bool CanOk(object param)
        {
            var addresses = EmailAddressesList;
            return addresses.Any() && addresses.All(ValidationsHandler.IsValidEmail);
        }

        /// <summary>
        /// Only addresses that received the machine become contacts; results is null when nothing was sent.
        /// </summary>
        public void AddSendMachineResultsToUserContact(List<ISendUserNcMachineResult> results)
        {
            _context.GetProvider<IUserContactsProvider>(Brand.Auto).TryAddCurrentUserContactAndRefreshIfNeeded(
                results.WhereOpt(IsSent).Select(r => r.SendNcMachineToEmailAddress));
        }

        /// <summary>
        /// Puts each result in exactly one of the three lists the dialog shows.
        /// </summary>
        public void HandleSendMachineResults(List<ISendUserNcMachineResult> results)
        {
            foreach (var result in results)
            {
                if (result.NcMachineSendResult == UserNcMachineSendResult.UserNotFound)
                {
                    var userNotFound = new UserNotFoundInfoViewModel(result.SendNcMachineToEmailAddress);
                    userNotFound.InviteCommand = new SimpleCommand(p => Invite(userNotFound));
                    UserNotFoundEmailList.Add(userNotFound);
                }
                else if (!IsSent(result))
                {
                    var error = DataHelper.GetSendMachineOperationError(result.NcMachineSendResult);
                    SendErrorList.Add(new RequestResultMessageViewModel(RequestResultMessageType.Error, result.SendNcMachineToEmailAddress + @": " + error));
                }
                else
                {
                    SuccessfulSendList.Add(new RequestResultMessageViewModel(RequestResultMessageType.Success, result.SendNcMachineToEmailAddress + @": " + Resource.MachineSentSuccessful));
                }
            }
        }

        private static bool IsSent(ISendUserNcMachineResult result)
        {
            return result.NcMachineSendResult == UserNcMachineSendResult.OK || result.NcMachineSendResult == UserNcMachineSendResult.All;
        }

        /// <summary>The invite reuses the message typed for the machine.</summary>
        private void Invite(UserNotFoundInfoViewModel userNotFound)
        {
            SendUserInvite?.Invoke(new InviteUserRequest(new List<string> { userNotFound.EmailAddress }, EmailMessage, _privateLabel));
            userNotFound.IsInvited = true;
        }
    }
}
