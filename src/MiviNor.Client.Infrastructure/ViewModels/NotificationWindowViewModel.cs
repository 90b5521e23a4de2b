/*
 * Shows a modal notification window whose view is resolved from the application's MEF composition
 * container, with a title, a plain or hyperlink-formatted message, an optional title-bar icon and
 * a close button. Each static entry point builds a new instance with its settings in an object
 * initializer, then calls ShowWindow, which opens the view through the dispatcher context. The
 * ShowModal overloads also run window creation on that dispatcher, while ShowHyperlinkWindow
 * builds the window on the calling thread. Closing goes through Close, from CloseCommand or from a
 * hyperlink's click action, and Close can also shut the whole application down.
 */
namespace MiviNor.Client.Infrastructure.ViewModels
{
    using Common.ClientLocalizableResources;
    using Common.Core;
    using ImageResources;
    using Interface;
    using Microsoft.Practices.ObjectBuilder2;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Waf.Applications;
    using System.Windows;
    using System.Windows.Input;
    using View;
    using Managers;
    using Controllers;

    [Export]
    public class NotificationWindowViewModel : ViewModel<INotificationWindowView>
    {
        #region Declarations

        private ICommand _closeCommand;
        /// <summary>
        /// When true, Close ends the application after closing the window.
        /// </summary>
        private bool _shutdownOnContinue;
        private System.Windows.Media.ImageSource _titleBarIcon;
        public string Title { get; private set; }
        public string Message { get; private set; }
        /// <summary>
        /// Formatted message parts; only ShowHyperlinkWindow sets this, so it is null for windows
        /// opened through ShowModal.
        /// </summary>
        public List<ITextFormat> HyperlinkMessage { get; private set; }
        private string _buttonContent;

        private readonly IDispatcherContext _dispatcherContext;

        #endregion

        /// <summary>
        /// Falls back to the shared user-preferences image when no icon was passed in.
        /// </summary>
        public System.Windows.Media.ImageSource TitleBarIcon { get { return _titleBarIcon ?? StaticImageResource.UserPreferences; } }
        public string ButtonContent
        {
            // Continue is the default caption; only ShowHyperlinkWindow overrides it, with OK.
            get { return _buttonContent ?? Resource.Continue; }
        }
        #region Constructors

        [ImportingConstructor]
        public NotificationWindowViewModel(INotificationWindowView view)
            : base(view)
        {
            // Resolved per instance because Close and ShowWindow both marshal view calls through
            // it.
            _dispatcherContext = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>();
        }

        #endregion
        
        #region Public Methods

        #region Commands

        public static void ShowModal(string title, string message, bool shutdownOnContinue = false)
        {
            // Both services are looked up on the calling thread, and the container is captured for
            // use inside the dispatcher callback.
            var container = ApplicationObjectsProvider.Instance.Get<System.ComponentModel.Composition.Hosting.CompositionContainer>();
            var dispatcherContext = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>();

            dispatcherContext.Invoke(() => CreateAndShowWindow(title, message, shutdownOnContinue, container));
        }
        private static void CreateAndShowWindow(string title, string message, bool shutdownOnContinue, System.ComponentModel.Composition.Hosting.CompositionContainer container)
        {
            // Each call gets its view from the container and wraps it in a fresh view model built
            // with new, not through the importing constructor.
            var vw = container.GetExportedValue<INotificationWindowView>();
            var msgWin = new NotificationWindowViewModel(vw)
            {
                _shutdownOnContinue = shutdownOnContinue,
                Message = message,
                Title = title
            };

            msgWin.ShowWindow();
        }

        public static void ShowModal(string title, string message, System.Windows.Media.ImageSource titleBarIcon, bool shutdownOnContinue = false)
        {
            var container = ApplicationObjectsProvider.Instance.Get<System.ComponentModel.Composition.Hosting.CompositionContainer>();
            var dispatcherContext = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>();

            dispatcherContext.Invoke(() => CreateAndShowWindow(title, message, titleBarIcon, shutdownOnContinue, container));
        }
        private static void CreateAndShowWindow(string title, string message, System.Windows.Media.ImageSource titleBarIcon, bool shutdownOnContinue, System.ComponentModel.Composition.Hosting.CompositionContainer container)
        {
            var vw = container.GetExportedValue<INotificationWindowView>();
            var msgWin = new NotificationWindowViewModel(vw)
            {
                _shutdownOnContinue = shutdownOnContinue,
                Message = message,
                Title = title,
                _titleBarIcon = titleBarIcon
            };

            msgWin.ShowWindow();
        }
        /// <summary>
        /// Unlike ShowModal, this builds the view and view model on the calling thread; only the
        /// ShowDialog call inside ShowWindow goes through the dispatcher.
        /// </summary>
        public static void ShowHyperlinkWindow(string title, System.Windows.Media.ImageSource titleBarIcon, List<ITextFormat> hyperlinkMessage, bool shutdownOnContinue = false)
        {
            var container = ApplicationObjectsProvider.Instance.Get<System.ComponentModel.Composition.Hosting.CompositionContainer>();
            var vw = container.GetExportedValue<INotificationWindowView>();
            var hyperlinkMsgWin = new NotificationWindowViewModel(vw)
            {
                HyperlinkMessage = hyperlinkMessage,
                Title = title,
                _titleBarIcon = titleBarIcon,
                _buttonContent = Resource.OK,
                _shutdownOnContinue = shutdownOnContinue
            };

            // Every hyperlink part gets a click action that closes this window, so following a
            // link dismisses the dialog. Each IHyperLinkFormat's Parameter must implement
            // IHyperLinkClickEventArgs or the cast throws. A null list skips this step.
            hyperlinkMessage?.OfType<IHyperLinkFormat>().ForEach(hm => ((IHyperLinkClickEventArgs)hm.Parameter).OnClickDialogAction = () => hyperlinkMsgWin.Close());
            hyperlinkMsgWin.ShowWindow();
        }
        public void Close()
        {
            _dispatcherContext.Invoke(() =>
            {
                ViewCore.Close();
            });

            // Shutdown runs after the close request has been dispatched, so the window is closed
            // before the application stops.
            if (_shutdownOnContinue)
            {
                Application.Current.Shutdown();
            }
        }
        #endregion
        #endregion

        #region Private Methods

        //just show the message window no delegate action or property settings required
        private void ShowWindow()
        {
            _dispatcherContext.Invoke(() => ViewCore.ShowDialog());
        }
        #endregion

        #region Public Properties
        public static Task MessageBoxTask { get; set; }

        /// <summary>
        /// The command is created once, on first read, and reused after that.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                _closeCommand ??= new DelegateCommand(Close);
                return _closeCommand;
            }


        }
        #endregion
    }
}
