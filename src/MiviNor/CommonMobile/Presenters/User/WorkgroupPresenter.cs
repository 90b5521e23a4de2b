/*
 * Builds the workgroup screen model. CreateModelAsync creates a UserWorkGroupViewModel for the
 * controller activity, enters it and yields the mobile Model once its ExecuteAsyncTask finishes.
 * Model offers two image buttons, one to invite a contact and one to leave the workgroup. Their
 * actions check the wrapped command's CanExecute, start it in the background and return
 * immediately. The leave button's visibility follows the wrapped model's IsLeaveWorkGroupVisible.
 * Close returns the wrapped model's execution task.
 */
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.CommonMobile.Helpers;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Client.Infrastructure.ViewModels.Client;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;

namespace MiviNor.CommonMobile.Presenters.User
{
    public class WorkgroupPresenter
    {
        private readonly IWorkflowAggregator _workflowAggregator;

        public WorkgroupPresenter(IWorkflowAggregator workflowAggregator)
        {
            _workflowAggregator = workflowAggregator;
        }

        public Task<Model> CreateModelAsync()
        {
            IActivity activity = _workflowAggregator.ApplicationContext.GetControllerActivity();
            var model = new UserWorkGroupViewModel(
                activity,
                _workflowAggregator.ApplicationContext,
                null,
                null);

            // The continuation below attaches to ExecuteAsyncTask as it stands after Enter, so
            // Enter has to come first.
            model.Enter(null);

            return model.ExecuteAsyncTask.ContinueWithSynchronously(task =>
            {
                return new Model(model);
            });
        }

        public class Model : ModelBase, IClosingAwareModel
        {
            /// <summary>
            /// Text-binding expression built once when the type initialises. It shows the display
            /// name followed by the email address in parentheses, and appends the localized Pending
            /// text, spliced into a quoted literal, when IsPending is true.
            /// </summary>
            public static string TextBindingString =
                "DisplayName + ' (' + EmailAddress + ')' + If(IsPending, '" + Resource.Pending + "', '')";

            public UserWorkGroupViewModel ViewModel { get; private set; }
            public List<ButtonWithImageModel> Menu { get; set; }
            public ButtonWithImageModel LeaveWorkgroupButton { get; set; }
            public ButtonWithImageModel InviteSomeone { get; set; }

            public Model(UserWorkGroupViewModel model)
            {
                ViewModel = model;
                // Subscribed so DalPropertyChanged can keep the leave button's visibility in step
                // with the wrapped model.
                SubscribeToDalModelPropertyChanged(ViewModel);

                InviteSomeone = new ButtonWithImageModel("/Icons/FromDesktop/plus.png", Resource.InviteNewContactToMyWorkGroup, () =>
                {
                    // CanExecute is checked on the calling thread; Execute runs later on a
                    // background task, so the completed task returned here does not wait for the
                    // invite.
                    if (!ViewModel.InviteMemberCommand.CanExecute(null)) return TaskHelper.CompletedTask;

                    TaskHelper.StartNewLongRunning(() =>
                    {
                        ViewModel.InviteMemberCommand.Execute(null);
                    });

                    return TaskHelper.CompletedTask;
                })
                {
                    // Enabled must be set explicitly because ButtonWithImageModel ignores clicks
                    // while disabled, and it starts disabled.
                    Visible = true,
                    Enabled = true,
                };

                LeaveWorkgroupButton = new ButtonWithImageModel("/Icons/FromDesktop/leavegroup.png", Resource.LeaveWorkGroup, () =>
                {
                    if (!ViewModel.LeaveWorkGroupCommand.CanExecute(null)) return TaskHelper.CompletedTask;

                    // Same check-then-background pattern as the invite button, started through
                    // Task.Factory.StartNew.
                    Task.Factory.StartNew(() =>
                        {
                            ViewModel.LeaveWorkGroupCommand.Execute(null);
                        });

                    return TaskHelper.CompletedTask;
                })
                {
                    // Only the initial value is copied here; DalPropertyChanged updates it
                    // afterwards.
                    Visible = ViewModel.IsLeaveWorkGroupVisible,
                    Enabled = true
                };

                Menu = new List<ButtonWithImageModel>
                {
                    InviteSomeone,
                    LeaveWorkgroupButton,
                };
            }

            protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                base.DalPropertyChanged(sender, e);

                if (e.PropertyName == nameof(UserWorkGroupViewModel.IsLeaveWorkGroupVisible))
                {
                    LeaveWorkgroupButton.Visible = ViewModel.IsLeaveWorkGroupVisible;
                }
            }

            public override Task Close()
            {
                // The task returned by base.Close is not awaited; the result reflects only the
                // wrapped model's execution task, with null treated as completed.
                base.Close();

                return ViewModel.ExecuteAsyncTask ?? TaskHelper.CompletedTask;
            }
        }
    }
}
