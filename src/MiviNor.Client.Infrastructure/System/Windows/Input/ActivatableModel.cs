/*
 * Supplies input and command types. Keyboard reports every key as up, and CommandManager raises
 * RequerySuggested later through the dispatcher rather than at once. RoutedUICommand ignores its
 * constructor arguments and raises CanExecuteChanged only through OnCanExecuteChanged. The control
 * classes expose static DependencyProperty members that stay null unless assigned.
 */
namespace System.Windows.Input
{
    public static class Keyboard
    {
        public static bool IsKeyDown(Key key)
        {
            return false;
        }
    }

    public sealed class CommandManager
    {
        public static event EventHandler RequerySuggested;

        private static void OnRequerySuggested(EventArgs e)
        {
            // Copying to a local keeps the handler from becoming null between the check and the
            // call; the sender is null because the event is static.
            EventHandler handler = RequerySuggested;
            if (handler != null) handler(null, e);
        }

        private static MiviNor.Client.Infrastructure.Controllers.IDispatcherContext _dispatcherContext;
        /// <summary>
        /// Fetched from ApplicationObjectsProvider on first use and cached, so the provider must
        /// supply it before the first invalidation.
        /// </summary>
        private static MiviNor.Client.Infrastructure.Controllers.IDispatcherContext DispatcherContext => _dispatcherContext ?? (_dispatcherContext = MiviNor.Common.Core.ApplicationObjectsProvider.Instance.Get<MiviNor.Client.Infrastructure.Controllers.IDispatcherContext>());

        public static void InvalidateRequerySuggested()
        {
            // The raise is queued on the dispatcher, so handlers run later; each call queues one
            // more raise.
            DispatcherContext.BeginInvoke(()=> OnRequerySuggested(EventArgs.Empty));
        }
    }

    public partial class RoutedUICommand:ICommand
    {
        public event EventHandler CanExecuteChanged;

        public RoutedUICommand(string text, string name, Type ownerType)
        {
            
        }

        /// <summary>
        /// The mobile views route the command through their own command-to-action maps, so the
        /// command itself is always enabled and does nothing.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
        }

        /// <summary>
        /// The only place CanExecuteChanged is raised, with this command as sender.
        /// </summary>
        protected virtual void OnCanExecuteChanged()
        {
            EventHandler handler = CanExecuteChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}

namespace System.Windows.Controls
{
    public class ItemsControl
    {
        /// <summary>
        /// Settable static slot, null until assigned.
        /// </summary>
        public static DependencyProperty ItemsSourceProperty { get; set; }
    }

    public class ContentPresenter
    {
        public static DependencyProperty ContentProperty { get; set; }
    }

    public class ContentControl
    {
        public static DependencyProperty ContentProperty { get; set; }
    }

    public class Image : FrameworkElement
    {
        /// <summary>
        /// Stays null, since the static constructor assigns nothing.
        /// </summary>
        public static readonly DependencyProperty SourceProperty;
        static Image()
        {
        }
    }
}
