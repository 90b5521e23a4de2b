/*
 * Presents the request-quote screen that is used when there is no solution partner, built around a
 * single email-quote button and a command that opens the distributor's URL. The button's Enabled
 * state follows the DAL model's RequestQuoteFromDistributorCommand.CanExecute, and it is refreshed
 * once on Initialize and again whenever the DAL model raises an IsInvalid change.
 */
namespace MiviNor.CommonMobile.Presenters.ECommerce
{
    using System.Collections.Generic;
    using System.Windows.Input;

    using MiviNor.Client.Infrastructure.Commands;
    using MiviNor.Client.Infrastructure.View_Models.Order;
    using MiviNor.CommonMobile.Events;
    using MiviNor.CommonMobile.Helpers;
    using MiviNor.CommonMobile.Interfaces;
    using MiviNor.CommonMobile.Models;
    using MiviNor.CommonMobile.Presenters.Jobs;
    using MiviNor.Common.ClientLocalizableResources;
    using MiviNor._Stubs;
    using MiviNor.CommonMobile;
    using MiviNor.MobilePresenters.Models.UiModelsBase;
    using MiviNor.Mobile.CommonPCL;

    public class RequestQuoteWithoutSoltetorMobileViewModel :
        ModelBase,
        IModelWithDalViewModel
    {
        private readonly IWorkflowAggregator _workflowAggregator;

        private ICommand _findDistributorCommand;

        public RequestQuoteWithoutSoltetorMobileViewModel(IWorkflowAggregator workflowAggregator)
        {
            this._workflowAggregator = workflowAggregator;
                                  
            // The button is built in the constructor, before any DAL model exists, so its action
            // does nothing until Initialize has assigned one.
            this.EmailQuoteButton = new ButtonWithImageModel(
                "/Icons/FromDesktop/placequote.png",
                Resource.EmailQuoteToDistributor,
                () =>
                    {
                        if (this.DalViewModel == null)
                        {
                            return TaskHelper.CompletedTask;
                        }

                        return TaskHelper.StartNewLongRunning(
                            () =>
                                {
                                    // This is called before the quote command so the one-time
                                    // suppression of the switch to job info is already in place
                                    // when the command runs.
                                    workflowAggregator.PresentationController.DisableScreenSwitchingToJobInfoOnce();
                                    this.DalViewModel.RequestQuoteFromDistributorCommand.Execute(null);
                                });
                    });
            this.Menu = new List<ButtonWithImageModel> { this.EmailQuoteButton };
                    
        }

        public RequestQuoteWithoutSoltetorViewModel DalViewModel { get; set; }

        IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel => this.DalViewModel;

        public IList<ButtonWithImageModel> Menu { get; set; }

        public NavigationBarModel NavigationBarModel { get; private set; }

        public ButtonWithImageModel EmailQuoteButton { get; set; }

        /// <summary>
        /// The command is created on first access and cached, so later reads return the same
        /// instance. Its action is a no-op while no DAL model is assigned.
        /// </summary>
        public ICommand FindDistributorCommand
        {
            get
            {
                return this._findDistributorCommand
                       ?? (this._findDistributorCommand =
                            new SimpleCommand(
                                x =>
                                    {
                                        if (this.DalViewModel != null)
                                        {
                                            this._workflowAggregator.OpenUrl(this.DalViewModel.DistributorUrl);
                                        }
                                    }));
            }
        }

        public void Initialize(RequestQuoteWithoutSoltetorViewModel dalViewModel)
        {
            this.DalViewModel = dalViewModel;

            // Only IsInvalid changes refresh the button state; every other property change from
            // the DAL model is ignored here.
            WeakEventManager.SetPropertyChangedHandler(
                this,
                e => this.DalViewModel.PropertyChanged += e,
                e => this.DalViewModel.PropertyChanged -= e,
                (host, sender, e) =>
                    {
                        if (e.PropertyName == nameof(RequestQuoteWithoutSoltetorViewModel.IsInvalid))
                        {
                            host.RefreshButtonStates();
                        }
                    });

            // The state is set once immediately, because an IsInvalid change may never be raised
            // after subscribing.
            this.RefreshButtonStates();
        }

        /// <summary>
        /// This requires DalViewModel to be set, so it is only reached through Initialize or the
        /// handler registered there.
        /// </summary>
        private void RefreshButtonStates()
        {                        
            this.EmailQuoteButton.Enabled = this.DalViewModel.RequestQuoteFromDistributorCommand.CanExecute(null);
        }        
    }
}
