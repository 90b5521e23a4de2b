/*
 * Routes user-facing messages: exceptions, notifications, disclaimers, yes/no confirmations and
 * error boxes. Exception windows are shown only when the application configuration enables them,
 * and the one-argument overload also records the exception and uses the blocking variant. Windows
 * are created through the composition container or the exported message box service, and agreement
 * to a disclaimer is reported to whoever is attached to UserAgreedDisclaimer.
 */
using System;
using MiviNor.Client.Infrastructure.Helpers;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.Client.Infrastructure.Controllers
{
    public class MessageController : IMessageActions
    {
        /// <summary>
        /// Invoked each time the disclaimer reports agreement; a subscriber added after that moment
        /// misses it.
        /// </summary>
        public Action UserAgreedDisclaimer;
        private readonly CompositionContainer _container;
        /// <summary>
        /// Holds the last disclaimer created; ShowDisclaimer reads this field after the dispatcher
        /// call returns.
        /// </summary>
        private DisclaimerViewModel _disclaimerViewModel;
        private IApplicationContext _context;
        private readonly IDispatcherContext _dispatcherContext;

        public MessageController(IApplicationContext context, CompositionContainer container)
        {
            _container = container;
            _context = context;
            _dispatcherContext = _context.Get<IDispatcherContext>();
        }

        private void DisclaimerAgreedHandler()
        {
            if (UserAgreedDisclaimer != null)
                UserAgreedDisclaimer();
        }

        public void ShowException(Exception ex)
        {
            // Collected even when the configuration hides exception windows, because that check
            // happens only in the overload below.
            ExceptionsCollector.Add(ex);
            ShowException(ex, true);
        }

        public void ShowException(Exception ex, bool blockExecution)
        {
            var appConfig = _context.GetApplicationConfiguration();
            if (!appConfig.ShowExceptionWindow)
                return;

            // blockExecution chooses the modal variant over the non-modal one.
            if (blockExecution)
                MessageViewModel.ShowExceptionModal(_context, true, ex, VersionHelper.GetVersionInfo());
            else
                MessageViewModel.ShowException(_context, true, ex, VersionHelper.GetVersionInfo());
        }

        public void ShowNotification(string title, string message, bool shutdownOnContinue = false)
        {
            MessageHelper.ShowNotification(title, message, shutdownOnContinue);
        }

        public bool ShowDisclaimer(string title, bool askToAgree, IEnumerable<string> agreements)
        {
            // The view and view model are built inside the dispatcher call; the dialog is shown
            // afterwards from the calling thread.
            _dispatcherContext.Invoke(() =>
            {
                var disclaimerWindowView = _container.GetExportedValue<IDisclaimerWindowView>();
                _disclaimerViewModel = new DisclaimerViewModel(disclaimerWindowView, title, DisclaimerAgreedHandler,
                    askToAgree, agreements);
            });
            if (_disclaimerViewModel != null)
            {
                var shouldClose = _disclaimerViewModel.ShowDialog();
                // A non-null dialog result without agreement returns false and leaves the dialog
                // unclosed; a null result or an agreement closes it and returns true.
                if (shouldClose != null && !_disclaimerViewModel.HasAgreed)
                    return false;
                _disclaimerViewModel.Close();
            }
            return true;
        }

        public bool ConfirmUserRequest(string requestTitle, string requesMessage)
        {
            var messageBox = _context.GetExportedService<IMessageBox>();

            return messageBox.Show(requestTitle, requesMessage,
                System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Asterisk) ==
                   System.Windows.MessageBoxResult.Yes;
        }

        public void ShowErrorMessage(string errorMessage)
        {
            // Marshalled through the dispatcher context, unlike ConfirmUserRequest, which shows
            // its box on the calling thread.
            _dispatcherContext.Invoke(() => { 
            var messageBox = _context.GetExportedService<IMessageBox>();
                    messageBox.Show(errorMessage, Resource.Error, System.Windows.MessageBoxButton.OK);
            });
        }
    }
}
