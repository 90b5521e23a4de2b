/*
 * Backs a dialog showing a caption and a list of result messages, with an OK command that closes
 * it. When clicked, OnOk looks up the popup service and passes this instance so the service can
 * find the dialog.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common.Core;

namespace MiviNor.Client.Infrastructure.View_Models.Message
{
    public class HierarchalResultDisplayViewModel : NotifyObject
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
             // If no popup service is registered, OK does nothing and the dialog stays open.
             if (windowPopupService!=null)
                windowPopupService.CloseDialog(this);
        }

        public HierarchalResultDisplayViewModel(string messageCaption, List<RequestResultMessageViewModel> resultMessages)
        {
            Caption= messageCaption;
            // Copies the list, so later changes to the passed list are not shown; a null list
            // throws.
            ResultMessages = new ObservableCollection<RequestResultMessageViewModel>(resultMessages);
        }
    }
}
