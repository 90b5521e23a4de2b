/*
 * Each message gets its level name as a prefix and goes to Trace through one shared LogWriter, so
 * every level reaches the same listeners and none is filtered out.
 */
using System.Diagnostics;

namespace MiviNor.CommonMobile
{
    /// <summary>
    /// The mobile presenters' log: Logger.Log.Info("text {0}", value) writes to the trace listeners.
    /// </summary>
    public static class Logger
    {
        public static LogWriter Log { get; } = new LogWriter();

        public class LogWriter
        {
            public void Debug(string format, params object[] args) => Write("DEBUG", format, args);

            public void Info(string format, params object[] args) => Write("INFO", format, args);

            public void Warn(string format, params object[] args) => Write("WARN", format, args);

            public void Error(string format, params object[] args) => Write("ERROR", format, args);

            private static void Write(string level, string format, object[] args)
            {
                // With no args the format text is written as is, so literal braces such as "{x}"
                // cannot throw; with args, a malformed placeholder makes string.Format throw
                // FormatException.
                Trace.WriteLine(level + ": " + (args == null || args.Length == 0 ? format : string.Format(format, args)));
            }
        }
    }
}
