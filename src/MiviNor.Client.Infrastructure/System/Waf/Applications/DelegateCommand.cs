/*
 * Wraps an execute delegate and an optional can-execute test as an ICommand. Execute runs the
 * action only when CanExecute holds. Callers must call RaiseCanExecuteChanged themselves whenever
 * the test's answer may change.
 */
using System.Windows.Input;

namespace System.Waf.Applications
{
    /// <summary>A command that calls the given delegates.</summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        public DelegateCommand(Action execute)
            : this(execute, null)
        {
        }

        public DelegateCommand(Action execute, Func<bool> canExecute)
            : this(p => execute(), canExecute == null ? (Func<object, bool>)null : p => canExecute())
        {
            // The chained constructor receives a non-null lambda even when execute is null, so its
            // own check passes and a null execute is caught only here.
            if (execute == null) throw new ArgumentNullException("execute");
        }

        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            if (execute == null) throw new ArgumentNullException("execute");

            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // Without a test, the command is always enabled.
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            if (!CanExecute(parameter)) return;
            execute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
