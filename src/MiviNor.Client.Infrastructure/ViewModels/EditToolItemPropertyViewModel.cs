/*
 * Wraps a child IEditToolItemPropertyView in a dialog shell that passes through the child's title,
 * icon and validity and sends the OK, Cancel, Close and Default actions to it. OK, Cancel and
 * Close first let the child react, then ask the window popup service to close the dialog, passing
 * this wrapper as the dialog. Default only forwards to the child. The OK command can execute only
 * while the child reports itself valid.
 */
namespace MiviNor.Client.Infrastructure.ViewModels
{
    using System.Windows.Input;

    using MiviNor.Client.Infrastructure.Commands;
    using MiviNor.Client.Infrastructure.Managers;
    using MiviNor.Client.Infrastructure.Services;
    using MiviNor.Common.Core;
    using WelnoVan.Views;

    //View model for EditToolItemPropertyView.
    public class EditToolItemPropertyViewModel : NotifyObject, IEditToolItemPropertyView
    {
        private ICommand _okCommand;

        public ICommand OkCommand
        {
            get
            {
                // Built on first access and cached, so every binding gets the same command
                // instance.
                return _okCommand ?? (_okCommand = new SimpleCommand(param => OnOk(), param => CanExecute()));
            }
        }

        private ICommand _cancelCommand;

        public ICommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new SimpleCommand(param => OnCancel()));
            }
        }

        private ICommand _defaultCommand;

        public ICommand DefaultCommand
        {
            get
            {
                return _defaultCommand ?? (_defaultCommand = new SimpleCommand(param => OnDefault()));
            }
        }

        public string Title
        {
            get
            {
                return ChildViewModel.Title;
            }
        }

        public string IconResource
        {
            get
            {
                return ChildViewModel.IconResource;
            }
        }

        public bool IsValid
        {
            get
            {
                return ChildViewModel.IsValid;
            }
        }

        /// <summary>
        /// Title, IconResource and IsValid dereference this on every read, so they throw if the
        /// child is null.
        /// </summary>
        public IEditToolItemPropertyView ChildViewModel { get; protected set; }

        private bool _isCancelVisible;

        public bool IsCancelVisible
        {
            get
            {
                return _isCancelVisible;
            }
            set
            {
                _isCancelVisible = value;
                // Notifying lets bindings on IsCancelVisible update when the flag changes after
                // construction.
                RaisePropertyChanged(() => IsCancelVisible);
            }
        }

        public EditToolItemPropertyViewModel(IEditToolItemPropertyView childViewModel, bool isCancelVisible = true)
        {
            ChildViewModel = childViewModel;
            // Goes through the setter, so a change notification is raised even during
            // construction.
            IsCancelVisible = isCancelVisible;
        }

        public void OnOk()
        {
            // The child handles OK before the close request, so its work runs while the dialog is
            // still open.
            ChildViewModel.OnOk();

            var windowPopupService = ApplicationObjectsProvider.Instance.Get<IWindowPopupService>();
            windowPopupService.CloseDialog(this);
        }

        public void OnCancel()
        {
            ChildViewModel.OnCancel();

            var windowPopupService = ApplicationObjectsProvider.Instance.Get<IWindowPopupService>();
            windowPopupService.CloseDialog(this);
        }

        public void OnClose()
        {
            ChildViewModel.OnClose();

            var windowPopupService = ApplicationObjectsProvider.Instance.Get<IWindowPopupService>();
            windowPopupService.CloseDialog(this);
        }

        public void OnDefault()
        {
            // Unlike the other actions, Default leaves the dialog open.
            ChildViewModel.OnDefault();
        }

        private bool CanExecute()
        {
            return IsValid;
        }
    }
}
