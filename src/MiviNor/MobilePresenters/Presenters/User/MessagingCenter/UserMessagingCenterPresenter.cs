/*
 * Builds the messaging center screen model from a notification message center view model created
 * with the application context. The nested Model mirrors each data tab into a presenter tab as it
 * is added, using a factory keyed on the tab's type. It derives the selected tab from the tabs'
 * IsActive flags and relays CanMarkAllAsRead changes from the active tab. Message loading starts
 * in its constructor. Closing the model refreshes the notification icon in the background.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Interface;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Common;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.MobilePresenters.Presenters.User.MessagingCenter
{
    public class UserMessagingCenterPresenter
    {
        public class Model : ModelBase
        {
            public UserNotificationMessageCenterViewModel DalModel { get; set; }

            public IMessageCenterTab SelectedTab
            {
                // The getter reads whichever presenter tab reports IsActive, while the setter only
                // writes to the data model. A new selection shows up here once the tab's IsActive
                // changes, and SingleOrDefault throws if more than one tab is active.
                get => Tabs.SingleOrDefault(tab => tab.IsActive);
                set => DalModel.SelectedTab = value.DalModel;
            }

            public ObservableCollection<IMessageCenterTab> Tabs { get; set; }

            public Model(UserNotificationMessageCenterViewModel dalModel)
            {
                Tabs = new ObservableCollection<IMessageCenterTab>();
                DalModel = dalModel;

                LoadingMessage = MiviNor.Common.ClientLocalizableResources.Resource.LoadingMessages;

                // Subscribing before loading starts ensures that tabs added while
                // LoadMessagesAsync runs are mirrored into Tabs.
                DalModel.Tabs.CollectionChanged += TabsOnCollectionChanged;
                LoadingTask = dalModel.LoadMessagesAsync(dalModel._closePopupAction);
            }

            private void TabsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                // Only additions are mirrored; removals and resets in the data tabs leave Tabs
                // unchanged.
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var newItem in e.NewItems)
                    {
                        var tabPresenter = TabsFactory.GetTab((UserNotificationCenterTabViewModel)newItem, this);
                        Tabs.Add(tabPresenter);
                        // Each new tab is watched so that the active tab's CanMarkAllAsRead
                        // changes reach this model.
                        tabPresenter.PropertyChanged += TabOnPropertyChanged;
                    }
                }
            }

            /// <summary>
            /// Depends on SelectedTab, so its value changes with the active tab.
            /// </summary>
            public bool CanMarkAllAsRead => SelectedTab.CanMarkAllAsRead;

            private void TabOnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // Changes from inactive tabs are ignored, because CanMarkAllAsRead only reflects
                // the active tab.
                if (e.PropertyName == nameof(IMessageCenterTab.CanMarkAllAsRead) &&
                    ((IMessageCenterTab)sender).IsActive)
                {
                    OnPropertyChanged(nameof(CanMarkAllAsRead));
                }
            }


            public override Task Close()
            {
                base.Close();
                // The icon update is started without being awaited, and a completed task is
                // returned at once. Failures are only logged.
                TaskHelper.StartNewLongRunning(() =>
                {
                    try
                    {
                        DalModel.UpdateNotificationIcon();
                    }
                    catch (System.Exception e)
                    {
                        Logger.Log.Error("UpdateNotificationIcon " + e);
                    }
                }, true, false, false);
                return TaskHelper.CompletedTask;
            }

            private static class TabsFactory
            {
                /// <summary>
                /// The parent model is passed in so each tab can show loading progress for its own
                /// long-running actions on the messaging center screen.
                /// </summary>
                public static IMessageCenterTab GetTab(UserNotificationCenterTabViewModel tab, ModelBase parentModelForLoadings)
                {
                    if (tab is UserInformationMessagesTabViewModel)
                    {
                        return new NotificationTabModel((UserInformationMessagesTabViewModel)tab) { ParentModelForLoadings = parentModelForLoadings };
                    }

                    if (tab is UserActionMessagesTabViewModel)
                    {
                        return new RequestTabModel((UserActionMessagesTabViewModel)tab) { ParentModelForLoadings = parentModelForLoadings };
                    }

                    // Any tab type other than the two handled above throws, which stops the
                    // CollectionChanged handler from adding it.
                    throw new System.Exception("Unknown tab type");
                }
            }
        }

        private readonly IWorkflowAggregator _workflowAggregator;

        public UserMessagingCenterPresenter(IWorkflowAggregator workflowAggregator)
        {
            _workflowAggregator = workflowAggregator;
        }

        public Model CreateModel()
        {
            // The close-popup action passed to the data model does nothing.
            return new Model(new UserNotificationMessageCenterViewModel(_workflowAggregator.ApplicationContext, _ => { }));
        }
    }
}
