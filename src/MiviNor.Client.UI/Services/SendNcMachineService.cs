/*
 * Runs the send-machine dialog and sends the resulting emails through caller-supplied callbacks.
 * SendNcMachineToRecipient builds a fresh view model from the context and the configured private
 * label and hooks its invite event; ResendNcMachineToRecipient then shows the dialog, passes the
 * entered addresses and message to SendEmailsFunc, records the results on the view model and lets
 * it handle any that are not a full send. Resend works on the view model from the latest
 * SendNcMachineToRecipient call, so that call must come first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Machine;
using MiviNor.Common;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface.NcMachine;
using MiviNor.Enumerations;
using Constants = MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Client.UI.Services
{
    [Export(typeof(ISendNcMachineService))]
    public class SendNcMachineService : ISendNcMachineService
    {
        /// <summary>
        /// Performs the actual email send; while it is null no email is sent and the result is
        /// null.
        /// </summary>
        private Func<IEmailDataRequestInfo, List<ISendUserNcMachineResult>> _sendEmailsFunc;
        private Action<IInviteUserRequest> _sendUserInvite;

        public Func<IEmailDataRequestInfo, List<ISendUserNcMachineResult>> SendEmailsFunc
        {
            get { return _sendEmailsFunc; }
            set { _sendEmailsFunc = value; }
        }

        public Action<IInviteUserRequest> SendUserInvite
        {
            get { return _sendUserInvite; }
            set { _sendUserInvite = value; }
        }

        public List<ISendUserNcMachineResult> SendNcMachineToRecipient(IContext context)
        {
            var configuration = MiviNor.Common.ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>();
            _sendMachineViewModel = new SendMachineViewModel(context, configuration.AppIdentity.PrivateLabel);
            // Invitations the view model raises are forwarded to the SendUserInvite callback.
            _sendMachineViewModel.SendUserInvite += OnSendUserInvite;
            return ResendNcMachineToRecipient();
        }

        #region private methods
        public List<ISendUserNcMachineResult> ResendNcMachineToRecipient()
        {
            var results = GetEmailRequestAndSend();
            _sendMachineViewModel.AddSendMachineResultsToUserContact(results);
            // Result handling runs when at least one result's send result is something other than
            // All.
            if (results.AnyOpt(r => r.NcMachineSendResult != Constants.UserNcMachineSendResult.All))
            {
                _sendMachineViewModel.HandleSendMachineResults(results);
            }
            return results;
        }

        private void OnSendUserInvite(IInviteUserRequest request)
        {
            if (_sendUserInvite == null)
            {
                // An invite raised with no callback set throws instead of being dropped.
                throw new Exception("SendUserInvite callback not set");
            }
            _sendUserInvite.Invoke(request);
        }

        private List<ISendUserNcMachineResult> GetEmailRequestAndSend()
        {
            var emailRequestData = GetEmailRequestInformation();
            if (emailRequestData == null)
            {
                // A dialog that is cancelled or closed yields null and nothing is sent.
                return null;
            }
            // The null-conditional call makes an unset SendEmailsFunc return null as well.
            return _sendEmailsFunc?.Invoke(emailRequestData);
        }

        private IEmailDataRequestInfo GetEmailRequestInformation()
        {
            // The view is disposed when this block exits, whichever branch returns.
            using (_sendMachineView = new Views.Machines.SendMachineView(_sendMachineViewModel))
            {
                var dialogResult = _sendMachineView.ShowDialog();
                // ShowDialog returns a nullable bool, and only an explicit true counts as
                // confirmation.
                if (dialogResult.HasValue && dialogResult.Value)
                {
                    return new EmailDataRequestInfo(_sendMachineViewModel.EmailAddressesList,
                        _sendMachineViewModel.EmailMessage);
                }

                return null;
            }
        }
        #endregion

        private Views.Machines.SendMachineView _sendMachineView;
        private SendMachineViewModel _sendMachineViewModel;
    }
}
