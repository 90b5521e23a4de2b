/*
 * Adapts a SendEntityViewModel to the mobile send-to form. Email, Comment and IsSendEnabled read
 * or write the wrapped model directly, while Send and InviteUser execute its commands. After each
 * command it re-raises Error, IsSendEnabled and IsInviteVisible so bindings pick up the wrapped
 * model's new state. The constructor must call Initialize, because the base class's Error and
 * ContactsSource read the model passed there.
 */
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Client.Infrastructure.View_Models.Generic;
using MiviNor.Common.ClientLocalizableResources;
using System;
using System.Threading.Tasks;

namespace MiviNor.CommonMobile.Presenters.Jobs
{
    public class SendJobToMobileViewModel : SendToModelBase
    {
        #region Properties

        /// <summary>
        /// Copied once from the wrapped model in the constructor and not kept in sync with it
        /// afterwards.
        /// </summary>
        public override string Title { get; set; }

        public override string Email
        {
            get { return DalViewModel.EmailAddresses; }
            set
            {
                DalViewModel.EmailAddresses = value;

                // Whether sending is allowed depends on the addresses, so every edit refreshes
                // IsSendEnabled.
                OnPropertyChanged(nameof(IsSendEnabled));
            }
        }

        public override string Comment
        {
            get { return DalViewModel.EmailMessage; }
            set { DalViewModel.EmailMessage = value; }
        }

        public override bool IsSendEnabled	
        {
            get
            {
                // Asks the send command on each read instead of caching, so the value is only as
                // fresh as the last notification.
                return DalViewModel.SendCommand.CanExecute(null);
            }
        }

        public override bool IsInviteVisible
        {
            // Invite is always hidden in this form, although InviteUser still runs the invite
            // command if called.
            get { return false; }
        }

        public override void InviteUser()
        {
            DalViewModel.SendInviteCommand.Execute(null);

            RaiseAllPropertiesChanged();
        }

        #endregion

        #region Constructors

        public SendJobToMobileViewModel(IWorkflowAggregator workflowAggregator, SendEntityViewModel viewModel)
            : base(workflowAggregator)
        {
            DalViewModel = viewModel;

            Initialize(viewModel);

            Title = viewModel.Title;
        }
        #endregion

        #region Public methods

        public SendEntityViewModel DalViewModel { get; private set; }

        public override Task<bool> Send()
        {
            Logger.Log.Info("SendJobToPresenter.Send");

            LoadingMessage = Resource.LoadingData;

            // The send runs in a continuation of an already completed task, so the returned task
            // completes only after SendCommand.Execute has returned and the error check has run.
            return new Func<Task>(() =>
            {
                return TaskHelper.CompletedTask;
            }).Invoke().ContinueWith(x =>
            {
                DalViewModel.SendCommand.Execute(null);

                RaiseAllPropertiesChanged();

                // Success means the send left ErrorMessage null or empty; any message makes the
                // result false.
                if (string.IsNullOrEmpty(DalViewModel.ErrorMessage))
                {
                    return true;
                }

                return false;
            });
        }

        /// <summary>
        /// Commands can change the error text and whether send or invite is possible, so all three
        /// are re-raised together.
        /// </summary>
        private void RaiseAllPropertiesChanged()
        {
            OnPropertyChanged(nameof(Error));
            OnPropertyChanged(nameof(IsSendEnabled));
            OnPropertyChanged(nameof(IsInviteVisible));
        }
        #endregion
    }
}
