/*
 * Wraps a UserContactListViewModel for the mobile UI: it adds an add-contact button and gives
 * contacts delete commands. It subscribes to the wrapped view model's property changes, and each
 * time ContactsSource changes, every contact without a DeleteCommand gets one that runs the view
 * model's delete command for that contact on a long-running task.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.CommonMobile.Presenters.User
{
    public class UserContactListMobileViewModel : ModelBase, IModelWithDalViewModel
    {

        public List<ButtonWithImageModel> Menu { get; set; }

        public ButtonWithImageModel AddContactButton { get; set; }

        public UserContactListMobileViewModel(UserContactListViewModel contactListViewModel)
        {
            // DalViewModel must be set before Initialize, which subscribes to its property
            // changes.
            DalViewModel = contactListViewModel;
            Initialize();
        }

        private void Initialize()
        {
            AddContactButton = new ButtonWithImageModel(Consts.GetDesktopIconPath("plus.png"), Resource.AddContact,
                () =>
                {
                    // The add command runs on a long-running task and the button's action returns
                    // a completed task at once, so the button does not wait for the add to finish.
                    TaskHelper.StartNewLongRunning(() =>
                    {
                        DalViewModel.AddContactCommand.Execute(null);
                    });
                    return TaskHelper.CompletedTask;
                }) {Enabled = true};
            Menu = new List<ButtonWithImageModel> {AddContactButton};
            SubscribeToDalModelPropertyChanged(DalViewModel);
        }

        protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            base.DalPropertyChanged(sender, args);
            // Only a change to the property named ContactsSource triggers the delete-command pass.
            if (args.PropertyName == "ContactsSource")
            {
                ContactsChanged();
            }
        }

        private void ContactsChanged()
        {
            // A null source is ignored.
            if (DalViewModel.ContactsSource == null)
            {
                return;
            }
            // Contacts that already have a DeleteCommand are skipped, so repeated ContactsSource
            // changes keep existing commands.
            foreach (var contact in DalViewModel.ContactsSource.Where(x => x.DeleteCommand == null))
            {
                // Each lambda captures its own contact, because since C# 5 a foreach variable is
                // fresh on each iteration.
                contact.DeleteCommand = new SimpleCommand((x) =>
                {
                    TaskHelper.StartNewLongRunning(() =>
                    {
                        DalViewModel.DeleteContactCommand.Execute(contact);
                    });
                });
            }
        }

        public UserContactListViewModel DalViewModel { get; private set; }

        _Stubs.IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel => DalViewModel;
    }

}
