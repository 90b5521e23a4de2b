/*
 * Builds the account-and-security screen model. CreateModelAsync creates a
 * GeneralInformationViewModel on a thread-pool thread, enters it and wraps it. The nested model
 * exposes a change-password command that runs the wrapped command on a long-running task, so the
 * UI call returns at once.
 */
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;
using System.Threading.Tasks;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.ViewModels.User;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.User
{
    public class UserSettingsPresenter
    {
        private readonly IWorkflowAggregator _workflowAggregator;
        private readonly ISession _session;

        public UserSettingsPresenter(IWorkflowAggregator workflowAggregator, ISession session)
        {
            _workflowAggregator = workflowAggregator;
            _session = session;
        }

        public Task<UserAccountAndSecurityViewModel> CreateModelAsync()
        {
            // Task.Run keeps construction and Enter off the calling thread; the wrapper is
            // returned only after Enter has finished.
            return Task.Run(() =>
            {
                var viewModel = new GeneralInformationViewModel(_workflowAggregator.ApplicationContext);

                viewModel.Enter(null);

                return new UserAccountAndSecurityViewModel(_workflowAggregator, viewModel);
            });
        }

        public class UserAccountAndSecurityViewModel : ModelBase, IClosingAwareModel
        {
            private readonly IWorkflowAggregator _workflowAggregator;
            private ICommand _changePassword;

            public GeneralInformationViewModel DalViewModel { get; set; }

            public ICommand ChangePassword
            {
                get
                {
                    // Created on the first read and cached, so every later read returns the same
                    // command instance.
                    return _changePassword ?? (_changePassword = new SimpleCommand(x =>
                    {
                        // Fire-and-forget: Execute on this command returns before the password
                        // change has run.
                        TaskHelper.StartNewLongRunning(() =>
                        {
                            DalViewModel.ChangePasswordCommand.Execute(null);
                        });
                    }));
                }
            }

            public UserAccountAndSecurityViewModel(IWorkflowAggregator workflowAggregator, GeneralInformationViewModel dalViewModel)
            {
                _workflowAggregator = workflowAggregator;

                DalViewModel = dalViewModel;
            }
        }
    }
}
