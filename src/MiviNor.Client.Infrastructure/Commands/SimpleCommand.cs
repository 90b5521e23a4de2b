/*
 * A WPF ICommand that delegates execution and the availability check to caller-supplied delegates.
 * Availability changes are not tracked per instance: subscriptions and notifications go through
 * CommandManager's global requery mechanism.
 */
using System;
using System.Windows.Input;

namespace MiviNor.Client.Infrastructure.Commands
{
    public class SimpleCommand : ICommand
    {
        public Predicate<object> CanExecuteDelegate { get; set; }
        public Action<object> ExecuteDelegate { get; set; }

        public SimpleCommand(Action<object> executeAction)
        {
            ExecuteDelegate = executeAction;
        }

        public SimpleCommand(Action<object> executeAction, Predicate<object> canExecute)
        {
            ExecuteDelegate = executeAction;
            CanExecuteDelegate = canExecute;
        }
        public bool CanExecute(object parameter)
        {
            // With no predicate the command always reports itself executable, so the
            // single-argument constructor yields an always-enabled command.
            return CanExecuteDelegate == null || CanExecuteDelegate(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers are forwarded to CommandManager.RequerySuggested, so WPF re-queries
            // CanExecute on its own input-driven requery cycles as well as after
            // RaiseCanExecuteChanged.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            ExecuteDelegate?.Invoke(parameter);
        }

        /// <summary>Runs the command without a parameter.</summary>
        public void Execute()
        {
            Execute(null);
        }

        public void RaiseCanExecuteChanged()
        {
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
