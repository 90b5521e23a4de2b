/*
 * Implements the message box service without showing anything. Each call records its arguments in
 * MessageBoxParameters and answers at once: with ActionResult's return value when a callback is
 * set, otherwise with the fixed Result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Client.Infrastructure.View_Models.Message;
using System.Windows;
using MiviNor.Interface;

namespace MiviNor.CommonMobile.Interfaces
{
    public class MessageBoxStub : IMessageBox
    {
        /// <summary>
        /// Holds the inputs of one call and is also handed to ActionResult, so a callback can
        /// choose its answer from them.
        /// </summary>
        public class MessageBoxArguments
        {
            public string Title { get; set; }
            public string Text { get; set; }
            public List<ITextFormat> TextFormatted { get; set; }
            public MessageBoxButton Buttons { get; set; }
            public bool CheckboxChecked { get; set; }
            public string CheckboxTitle { get; set; }
            public TaskCompletionSource<bool> CloseHandle { get; set; }
        }

        private MessageBoxResult _result;
        public MessageBoxResult Result
        {
            get { return _result; }
            set
            {
                // Assigning a fixed result clears any callback, which switches the stub back to
                // fixed answers.
                _result = value;
                ActionResult = null;
            }
        }
        public Func<MessageBoxArguments, MessageBoxResult> ActionResult { get; set; }

        public Task<MessageBoxResult> ShowMessageBox(string title, string text, MessageBoxButton dialogButton)
        {
            var messageBoxArguments = new MessageBoxArguments() { Title = title, Text = text, Buttons = dialogButton };
            // Overwritten on every call, so only the latest call's arguments are kept.
            MessageBoxParameters = messageBoxArguments;

            if (ActionResult != null)
                return TaskHelper.FromResult<MessageBoxResult>(ActionResult(messageBoxArguments));

            return TaskHelper.FromResult<MessageBoxResult>(Result);
        }

        public Task ShowMessageBox(string title, List<ITextFormat> formattedText, TaskCompletionSource<bool> closeHandle)
        {
            var messageBoxArguments = new MessageBoxArguments() { Title = title, TextFormatted = formattedText, Buttons = MessageBoxButton.OK, CloseHandle = closeHandle };
            MessageBoxParameters = messageBoxArguments;

            // A completed Task<MessageBoxResult> is returned through the non-generic Task type;
            // closeHandle is only recorded in the arguments.
            if (ActionResult != null)
                return TaskHelper.FromResult<MessageBoxResult>(ActionResult(messageBoxArguments));

            return TaskHelper.FromResult<MessageBoxResult>(Result);
        }

        public MessageBoxArguments MessageBoxParameters { get; set; }

        public Task<MessageBoxResultExtended> ShowWithCheckbox(string text, string title, string checkBoxCaption, MessageBoxButton dialogButton, MessageBoxImage dialogImage, bool isCheckBoxChecked)
        {
            isCheckBoxChecked = false;
            var messageBoxArguments = new MessageBoxArguments() { Title = title, Text = text, Buttons = dialogButton, CheckboxTitle = checkBoxCaption };
            MessageBoxParameters = messageBoxArguments;

            if (ActionResult != null)
                return TaskHelper.FromResult<MessageBoxResultExtended>(new MessageBoxResultExtended() { CheckboxChecked = messageBoxArguments.CheckboxChecked, Result = ActionResult(messageBoxArguments) });

            // Without a callback, the checkbox is reported as unchecked.
            return TaskHelper.FromResult<MessageBoxResultExtended>(new MessageBoxResultExtended() { Result = Result });
        }

        public Task ShowNotificationWithLink(NotificationWithLinkViewModel notificationWithLinkViewModel)
        {
            // Notifications are ignored and complete immediately.
            return TaskHelper.CompletedTask;
        }
    }
}
