/*
 * Declares user-facing dialogs for exceptions, notifications, disclaimers, confirmations and error
 * messages.
 */
using System;
using System.Collections.Generic;

namespace MiviNor.Client.Infrastructure.Activities
{
    public interface IMessageActions
    {
        void ShowException(Exception ex);

        /// <summary>
        /// shutdownOnContinue defaults to false.
        /// </summary>
        void ShowNotification(string title, string message, bool shutdownOnContinue = false);

        /// <summary>
        /// Takes the agreement texts and an askToAgree flag, and returns a bool.
        /// </summary>
        bool ShowDisclaimer(string title, bool askToAgree, IEnumerable<string> agreements);

        bool ConfirmUserRequest(string requestTitle, string requesMessage);
        void ShowErrorMessage(string errorMessage);
    }
}
