using System.Windows;
using System.Windows.Threading;

namespace System.Windows.Threading
{
    /// <summary>
    /// Represents a delegate that unhandled exception handling
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">information about the exception</param>
    public delegate void DispatcherUnhandledExceptionEventHandler(object sender, DispatcherUnhandledExceptionEventArgs e);
}
