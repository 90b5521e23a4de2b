using System;

namespace System.Windows.Threading
{
    /// <summary>
    /// Specifies data for an unhandled dispatcher exception.
    /// </summary>
    public sealed class DispatcherUnhandledExceptionEventArgs : DispatcherEventArgs
    {
        #region Properties
        /// <summary>
        /// Gets or sets the uncaught exception.
        /// </summary>
        public Exception Exception { get; set; }

        /// <summary>
        /// Gets or sets whether the current unhandled exception has been handled.
        /// </summary>
        public bool Handled { get; set; }
        #endregion
    }
}
