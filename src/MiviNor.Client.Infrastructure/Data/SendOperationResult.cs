using System.Collections.Generic;

using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.Client.Infrastructure.Data
{
    /// <summary>
    ///     Implements the <see cref="ISendOperationResults"/>
    /// </summary>
    /// <seealso cref="ISendOperationResults" />
    public class SendOperationResult : ISendOperationResults
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="SendOperationResult" /> class.
        /// </summary>
        public SendOperationResult()
        {
            // All four lists are created here and have no setters, so consumers can always add to
            // them without null checks.
            this.SuccessfulSendList = new List<RequestResultMessageViewModel>();
            this.SendErrorList = new List<RequestResultMessageViewModel>();
            this.UserNotFoundEmailList = new List<UserNotFoundInfoViewModel>();
            this.EmailAddressesToAddToContactList = new List<string>();
        }

        /// <summary>
        ///     Gets the successful send list.
        /// </summary>
        public List<RequestResultMessageViewModel> SuccessfulSendList { get; }

        /// <summary>
        ///     Gets the send error list.
        /// </summary>
        public List<RequestResultMessageViewModel> SendErrorList { get; }
        
        /// <summary>
        /// Gets the user not found email list.
        /// </summary>
        /// <value>The user not found email list.</value>
        public List<UserNotFoundInfoViewModel> UserNotFoundEmailList { get; }
        
        /// <summary>
        /// Gets the email address to add contact list.
        /// </summary>
        /// <value>The email address to add contact list.</value>
        public List<string> EmailAddressesToAddToContactList { get; }
    }
}
