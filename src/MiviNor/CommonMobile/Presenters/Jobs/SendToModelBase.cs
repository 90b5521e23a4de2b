/*
 * Shared base for send-to popups backed by a SendEntityViewModel. Subclasses supply the form
 * fields plus Send and InviteUser, and this class exposes the wrapped model's error, contacts and
 * popup completion source. Initialize must run before those are read; it also subscribes to the
 * wrapped model's changes. DalPropertyChanged handles three properties. When results can be shown,
 * it completes the popup task, closes, wires invite commands for unknown addresses and shows the
 * results on the UI thread. Error changes are forwarded, and overlay changes swap the loading
 * task.
 */
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Generic;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Waf.Applications;
using MiviNor._Stubs;
using MiviNor.Client.Infrastructure.Commands;

namespace MiviNor.CommonMobile.Presenters.Jobs
{
    public abstract class SendToModelBase : ModelBase, ISendToModel
    {
        private readonly IWorkflowAggregator _workflowAggregator;
        /// <summary>
        /// Set by Initialize; Error, ContactsSource and ClosePopupWindowTaskCompletionSource
        /// dereference it directly, so they require Initialize to have run first.
        /// </summary>
        private SendEntityViewModel _dalViewModel;

        /// <summary>
        /// Backs LoadingTask while the wrapped model shows its overlay; a fresh source is created
        /// each time the overlay becomes visible.
        /// </summary>
        private TaskCompletionSource<bool> _loadingTaskCompletionSource;

        public abstract string Title { get; set; }
        public abstract string Email { get; set; }
        public abstract string Comment { get; set; }
        public abstract bool IsSendEnabled { get; }
        public abstract bool IsInviteVisible { get; }
        public abstract void InviteUser();
        public abstract Task<bool> Send();

        public string Error
        {
            get { return _dalViewModel.ErrorMessage; }
        }

        public List<string> ContactsSource
        {
            get { return _dalViewModel.ContactsSource; }
        }

        public TaskCompletionSource<bool> ClosePopupWindowTaskCompletionSource
        {
            get { return _dalViewModel.ClosePopupWindowTaskCompletionSource; }
        }

        public SendToModelBase(IWorkflowAggregator workflowAggregator)
        {
            _workflowAggregator = workflowAggregator;
        }

        public void Initialize(SendEntityViewModel dalViewModel)
        {
            _dalViewModel = dalViewModel;

            SubscribeToDalModelPropertyChanged(dalViewModel);
        }

        protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            base.DalPropertyChanged(sender, args);

            switch (args.PropertyName)
            {
                // nameof on a member yields just its name, so this matches the wrapped model's own
                // change notification.
                case nameof(_dalViewModel.CanDisplayResults):
                    {
                        if (_dalViewModel.CanDisplayResults)
                        {
                            // TrySetResult does not throw if the popup task was already completed;
                            // the reset then gives a later send a fresh source to await.
                            _dalViewModel.ClosePopupWindowTaskCompletionSource.TrySetResult(true);
                            _dalViewModel.ResetClosePopupWindowTaskCompletionSource();

                            Close();

                            // Each not-found address gets a command that is executable only while
                            // it is not yet invited and the wrapped invite command allows it; the
                            // foreach variable is per iteration, so each command targets its own
                            // entry.
                            foreach (var userNotFoundInfoViewModel in _dalViewModel.UserNotFoundEmailList)
                            {
                                userNotFoundInfoViewModel.InviteCommand = new SimpleCommand(x =>
                                    {
                                        _dalViewModel.SendInviteCommand.Execute(userNotFoundInfoViewModel);
                                    },
                                    x => !userNotFoundInfoViewModel.IsInvited &&
                                         _dalViewModel.SendInviteCommand.CanExecute(userNotFoundInfoViewModel));
                            }

                            // Marshalled to the UI thread because change notifications from the
                            // wrapped model may arrive on another thread.
                            TaskHelper.InvokeOnUIThread(() => { _workflowAggregator.ShowSendToResultMessages(_dalViewModel); });
                        }

                        break;
                    }
                case nameof(_dalViewModel.ErrorMessage):
                    {
                        OnPropertyChanged(nameof(Error));
                        break;
                    }
                case nameof(_dalViewModel.IsOverlayVisible):
                    {
                        LoadingMessage = Resource.LoadingData;
                        // The current source goes to CompleteIsBusyTask before it can be replaced,
                        // so a pending source is not dropped; when the overlay hides, the old
                        // source stays and LoadingTask keeps pointing at it.
                        CompleteIsBusyTask(_loadingTaskCompletionSource);

                        if (_dalViewModel.IsOverlayVisible)
                        {
                            _loadingTaskCompletionSource = new TaskCompletionSource<bool>();
                        }

                        // Null-conditional leaves LoadingTask null if the overlay has never been
                        // shown.
                        LoadingTask = _loadingTaskCompletionSource?.Task;

                        break;
                    }
            }
        }

        public virtual void Cancel()
        {
            // Reports false to whoever awaits the popup, as opposed to the true set when results
            // are displayed.
            ClosePopupWindowTaskCompletionSource.TrySetResult(false);
            Close();
        }
    }
}
