/*
 * Gives access to user notification messages. Message lists and unread counts come from the
 * notification data provider, which is fetched from the application context on every call. Each
 * request for the notification center builds a new view model. When asked to refresh and lock the
 * current job, it raises WorkgroupJoinedEvent and passes the workgroup info on to subscribers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.DataContractsInterface;
using MiviNor.Interface.Provider;


namespace MiviNor.Client.Infrastructure.Controllers
{
    public class UserNotificationMessageController : ControllerBase, IUserNotificationMessageActions
    {
        private readonly IApplicationContext _context;
        private readonly CompositionContainer _container;
        private readonly IDispatcherContext _dispatcherContext;

        /// <summary>
        /// Starting with an empty handler means the event is not null when raised, as long as that
        /// handler stays attached.
        /// </summary>
        public event WorkgroupJoinedEventHandler WorkgroupJoinedEvent =new WorkgroupJoinedEventHandler((IWorkgroupInfo a) => { });

        public UserNotificationMessageController(IApplicationContext context, CompositionContainer container)
        {
            _context = context;
            _container = container;
            _dispatcherContext = _context.Get<IDispatcherContext>();
        }

        public override void Initialize(Action<Exception> exceptionHandler)
        {

        }

        public UserNotificationMessageCenterViewModel GetNotificationCenterViewModel(Action<object> closePopupAction)
        {
          // A new view model is returned on every call, so each popup gets its own instance bound
          // to the given close action.
          return new UserNotificationMessageCenterViewModel(_context,closePopupAction);
        }

        public List<IUserNotificationMessage> GetAllMessagesForCurrentUser()
        {
            return _context.GetProvider<IUserNotificationMessageDataProvider>().GetAllMessagesForCurrentUser();
        }

        public int GetNumberOfUnreadMessagesForCurrentUser()
        {
            return _context.GetProvider<IUserNotificationMessageDataProvider>().GetNumberOfUnreadMessagesForCurrentUser();
        }

        /// <summary>
        /// Only raises WorkgroupJoinedEvent with the given info; this method does no refreshing or
        /// locking itself.
        /// </summary>
        public void RefreshAndLockCurrentJob(IWorkgroupInfo workgroupInfo)
        {
            if (WorkgroupJoinedEvent != null)
            {
                WorkgroupJoinedEvent(workgroupInfo);
            }
        }
    }
}
