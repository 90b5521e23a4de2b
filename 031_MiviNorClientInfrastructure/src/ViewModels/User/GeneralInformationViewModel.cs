using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.User
{
    /// <summary>
    /// General-information pane of user management: the signed-in user's name, with the account's
    /// password and e-mail changes. Enter reads the user again.
    /// </summary>
    public class GeneralInformationViewModel : AsyncEnabledViewModel, IViewEnterOrLeave
    {
        private readonly IContext _context;
        private ICommand _changePasswordCommand;
        private ICommand _changeEmailAddressCommand;
        private string _firstName;
        private string _lastName;

        public GeneralInformationViewModel(IContext context)
        {
            _context = context;
        }

        public string FirstName
        {
            get { return _firstName; }
            private set { SetProperty(ref _firstName, value, nameof(FirstName)); }
        }

        public string LastName
        {
            get { return _lastName; }
            private set { SetProperty(ref _lastName, value, nameof(LastName)); }
        }

        public ICommand ChangePasswordCommand => _changePasswordCommand ?? (_changePasswordCommand = new SimpleCommand(o => _context.Get<IActivity>().UserAccountActions.ChangePassword()));

        public ICommand ChangeEmailAddressCommand => _changeEmailAddressCommand ?? (_changeEmailAddressCommand = new SimpleCommand(o => _context.Get<IActivity>().UserAccountActions.ChangeEmailAddress()));

        public void Enter(object obj)
        {
            var userInfo = _context.GetUser()?.Info;
            FirstName = userInfo?.FirstName;
            LastName = userInfo?.LastName;
        }

        public void Leave()
        {
        }
    }
}
