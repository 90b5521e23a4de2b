/*
 * Mobile wrapper over a sold-to/ship-to account selection view model. It runs the wrapped find
 * command through a long-running task helper and mirrors the continue command's enablement as a
 * bindable property. The constructor only stores the workflow aggregator. Initialize must run
 * before IsContinueEnabled is read or FindCommandMobile is executed, because both dereference
 * DalViewModel. Initialize hooks the continue command's CanExecuteChanged so that each change
 * raises a property change for IsContinueEnabled.
 */
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.CommonMobile.Presenters.CustomTools
{
    public class SelectSoldToShipToAccountMobileViewModel : ModelBase, IModelWithDalViewModel
    {
        private readonly IWorkflowAggregator _workflowAggregator;
        private SimpleCommand _findCommandMobile;

        public SelectSoldToShipToAccountViewModel DalViewModel { get; set; }
        public NavigationBarModel NavigationBarModel { get; private set; }

        MiviNor._Stubs.IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel
        {
            get { return DalViewModel; }
        }

        public bool IsContinueEnabled
        {
            // The value is evaluated on every read with a null parameter, so it follows the
            // command's current state rather than a cached flag.
            get { return DalViewModel.ContinueCommand.CanExecute(null); }
        }

        public SimpleCommand FindCommandMobile
        {
            get
            {
                // The command is created on first read and cached. Executing it passes
                // DalViewModel.FindCommand to TaskHelper.StartNewLongRunning instead of running it
                // inline.
                return _findCommandMobile ?? (_findCommandMobile = new SimpleCommand(
                    x => TaskHelper.StartNewLongRunning(() => DalViewModel.FindCommand.Execute(null))));
            }
        }

        public SelectSoldToShipToAccountMobileViewModel(IWorkflowAggregator workflowAggregator)
        {
            _workflowAggregator = workflowAggregator;
        }

        public void Initialize(SelectSoldToShipToAccountViewModel dalViewModel)
        {
            DalViewModel = dalViewModel;

            // The add and remove delegates attach and detach the handler on the continue command,
            // and the callback receives the host instance as a parameter instead of capturing
            // this.
            WeakEventManager.SetAnyHandler<SelectSoldToShipToAccountMobileViewModel>(
                this,
                x =>
                {
                    DalViewModel.ContinueCommand.CanExecuteChanged += x;
                },
                x =>
                {
                    DalViewModel.ContinueCommand.CanExecuteChanged -= x;
                },
                (host, sender, e) =>
                {
                    host.OnPropertyChanged(nameof (host.IsContinueEnabled));
                }
                );

            // This subscription is made after the command hook, so property changes of the wrapped
            // model are observed from here on.
            SubscribeToDalModelPropertyChanged(dalViewModel);
        }
    }
}
