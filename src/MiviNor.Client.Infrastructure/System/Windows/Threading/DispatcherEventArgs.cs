using System;

namespace System.Windows.Threading
{
    /// <summary>
    /// Provides data for dispatcher events.
    /// </summary>
    public class DispatcherEventArgs : EventArgs
    {
    }
}
