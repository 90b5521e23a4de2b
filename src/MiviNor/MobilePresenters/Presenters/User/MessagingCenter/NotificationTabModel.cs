/*
 * Adapts the information-message tab for the messaging center. It forwards the selected message
 * and the message list to the wrapped tab and builds two spreadsheet cells per message: its date
 * and its text. Hyperlinks inside the message text are rewrapped so that their navigation runs on
 * a long-running task. When a parent model is set, that task also drives the parent's loading
 * indicator.
 */
using System;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Common;
using MiviNor.MobilePresenters.ComponentsOverrides.SpreadSheet.CellModels;
using MiviNor.Data;
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.View_Models.Core;
using System.Linq;
using MiviNor.CommonMobile.Models;
using Resource = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.MobilePresenters.Presenters.User.MessagingCenter
{
    public class NotificationTabModel : MessagingCenterTabBase<UserInformationMessagesTabViewModel, UserInformationMessageViewModel>
    {
        public NotificationTabModel(UserInformationMessagesTabViewModel dalModel) : base(dalModel)
        { }

        /// <summary>
        /// Holds no selection state of its own; reads and writes go straight to the wrapped tab.
        /// </summary>
        public override UserInformationMessageViewModel SelectedMessage
        {
            get { return Tab.SelectedMessage; }
            set
            {
                Tab.SelectedMessage = value;
            }
        }

        public override System.Collections.ObjectModel.ObservableCollection<UserInformationMessageViewModel> GetMessages()
        {
            return Tab.Messages;
        }

        protected override IEnumerable<ISpreadSheetCellModel> GetCellsForMessage(UserInformationMessageViewModel message)
        {
            // The "g" format gives the current culture's short date and short time. Unread
            // messages are shown in bold.
            yield return new StringCellModel(message.DateTime.ToString("g")) { IsBold = !message.IsRead };
            // The delete action passes this exact message to the tab's delete command.
            var messageCell = UserMessageCellModel.ForInformationMessage("", () =>
            {
                Tab.DeleteMessageCommand.Execute(message);
            });


            messageCell.StringValueForFilter = message.IsReadTextForFilter;
            messageCell.IsBold = !message.IsRead;
            messageCell.ListTextToFormat = message.ListTextToFormat;
            // Each hyperlink's navigation action is replaced by a wrapper that moves the work off
            // the calling thread.
            foreach (var hyperLinkFormat in messageCell.ListTextToFormat.OfType<HyperLinkFormat>())
            {
                // The original handler is captured before being replaced; without this, the new
                // lambda would call itself.
                var messageCenterNavigationHandler = hyperLinkFormat.HypeLinkNavigateAction;
                hyperLinkFormat.HypeLinkNavigateAction = x =>
                   {
                       var task = TaskHelper.StartNewLongRunning(() =>
                        {
                            messageCenterNavigationHandler(x);
                        });
                       // Without a parent model, navigation still runs, but no loading indicator
                       // is shown.
                       if (ParentModelForLoadings != null)
                       {
                           ParentModelForLoadings.LoadingMessage = Resource.LoadingData;
                           ParentModelForLoadings.LoadingTask = task;
                       }
                   };
            }



            // Cells are produced lazily, so the hyperlink wrapping happens only when the caller
            // enumerates the result.
            yield return messageCell;
        }
        
    }
}
