/*
 * Gives a result dialog its caption, its result messages and an OK command. The command is built
 * on first read and cached; pressing it fetches the popup service and closes the dialog tied to
 * this view model.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common.Core;

namespace MiviNor.Client.Infrastructure.View_Models.Message
{
    public class ResultDisplayViewModel : NotifyObject
    {
        private SimpleCommand _okCommand;
        public SimpleCommand OkCommand
        {
            get { return _okCommand ?? (_okCommand = new SimpleCommand(OnOk)); }
        }

        public ObservableCollection<RequestResultMessageViewModel> ResultMessages { get; private set; }
        public string Caption { get; private set; }

        private void OnOk(object obj)
        {
             var windowPopupService = ApplicationObjectsProvider.Instance.Get<IWindowPopupService>();
             // With no popup service registered, pressing OK leaves the dialog open.
             if (windowPopupService!=null)
                windowPopupService.CloseDialog(this);
        }

        public ResultDisplayViewModel(string messageCaption, List<RequestResultMessageViewModel> resultMessages)
        {
            Caption= messageCaption;
            // The messages are copied into a new collection; a null list throws
            // ArgumentNullException.
            ResultMessages = new ObservableCollection<RequestResultMessageViewModel>(resultMessages);
        }
    }
}
