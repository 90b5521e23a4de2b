/*
 * Supplies the request tab of the messaging center; the messages and the selected message are
 * those of the wrapped tab view model. Each message gets a date cell and a message cell. An error
 * message gets an information cell whose delete action runs the message's own command. Any other
 * message gets a request cell whose accept, decline and delete actions run the tab's commands with
 * that message.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.MobilePresenters.ComponentsOverrides.SpreadSheet.CellModels;

namespace MiviNor.MobilePresenters.Presenters.User.MessagingCenter
{
    public class RequestTabModel : MessagingCenterTabBase<UserActionMessagesTabViewModel, UserActionMessageViewModel>
    {
        public RequestTabModel(UserActionMessagesTabViewModel dalModel):base(dalModel)
        {
        }

        protected override IEnumerable<ISpreadSheetCellModel> GetCellsForMessage(UserActionMessageViewModel message)
        {
            var listOfCells = new List<ISpreadSheetCellModel>();
            // The date uses the current culture's general short pattern ("g"), and unread messages
            // are bold.
            listOfCells.Add(new StringCellModel(message.DateTime.ToString("g")) { IsBold = !message.IsRead });
            // Error messages are told apart by type; every other message is treated as a request.
            var messageModel = message as ActionMessageErrorViewModel;
            if (messageModel != null)
            {
                var errorCell = UserMessageCellModel.ForInformationMessage(messageModel.Message, () =>
                {
                    messageModel.DeleteMessageCommand.Execute(messageModel);
                });
                errorCell.StringValueForFilter = messageModel.IsReadTextForFilter;
                listOfCells.Add(errorCell);
            }
            else
            {
                // IsExpired is passed to the cell, and the callback's bool picks accept (true) or
                // decline (false).
                var requestCell = UserMessageCellModel.ForRequestMessage(message.Message, message.IsExpired,
                    accept =>
                    {
                        if (accept)
                        {
                            Tab.AcceptRequestCommand.Execute(message);
                        }
                        else
                        {
                            Tab.DeclineRequestCommand.Execute(message);
                        }

                    }, () =>
                    {
                        Tab.DeleteMessageCommand.Execute(message);
                    });
                requestCell.IsBold = !message.IsRead;

                requestCell.StringValueForFilter = message.IsReadTextForFilter;
                listOfCells.Add(requestCell);
            }

            return listOfCells;
        }
        /// <summary>
        /// There is no local state: get and set go straight to the tab, so the selection is shared
        /// with it.
        /// </summary>
        public override UserActionMessageViewModel SelectedMessage
        {
            get { return Tab.SelectedMessage; }
            set
            {
                Tab.SelectedMessage = value;
            }
        }

        public override System.Collections.ObjectModel.ObservableCollection<UserActionMessageViewModel> GetMessages()
        {
            return Tab.Messages;
        }
    }
}
