using System.Diagnostics;

namespace MiviNor.Common.Core.Logging
{
    /// <summary>
    /// Writes log messages to the trace listeners.
    /// </summary>
    public static class LogLibrary
    {
        public static void Fatal(string message)
        {
            Trace.TraceError(message);
        }
    }
}
