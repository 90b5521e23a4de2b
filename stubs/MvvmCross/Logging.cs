// Stands in for MvvmCross (MvvmCross 6) logging: log levels, the Logger delegate, log providers
// (MvvmCross.Logging, MvvmCross.Logging.LogProviders) and the binding log (MvvmCross.Binding).
// The default provider writes to standard error; a setup may register another through CreateLogProvider.
using System;
using MvvmCross.Logging;
using MvvmCross.Logging.LogProviders;

namespace MvvmCross.Logging
{
    public enum MvxLogLevel { Trace, Debug, Info, Warn, Error, Fatal }

    public delegate bool Logger(MvxLogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters);

    public interface IMvxLog
    {
        bool Log(MvxLogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters);
    }

    public interface IMvxLogProvider
    {
        IMvxLog GetLogFor(string name);
    }
}

namespace MvvmCross.Logging.LogProviders
{
    public abstract class MvxBaseLogProvider : IMvxLogProvider
    {
        public IMvxLog GetLogFor(string name) => new LoggerLog(GetLogger(name));

        protected abstract Logger GetLogger(string name);

        sealed class LoggerLog : IMvxLog
        {
            readonly Logger _logger;
            public LoggerLog(Logger logger) { _logger = logger; }
            public bool Log(MvxLogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters) =>
                _logger(logLevel, messageFunc, exception, formatParameters);
        }
    }

    /// <summary>Writes "level name: message" lines to standard error.</summary>
    public class ConsoleLogProvider : MvxBaseLogProvider
    {
        protected override Logger GetLogger(string name) => (level, messageFunc, exception, args) =>
        {
            var message = messageFunc?.Invoke();
            if (message == null) return false;
            if (args != null && args.Length > 0) message = string.Format(message, args);
            Console.Error.WriteLine($"{level} {name}: {message}{(exception == null ? "" : " " + exception)}");
            return true;
        };
    }
}

namespace MvvmCross.Binding
{
    /// <summary>Binding diagnostics through the registered log provider (standard error by default).</summary>
    public static class MvxBindingLog
    {
        static IMvxLog Log => (Mvx.IoCProvider.TryResolve(out IMvxLogProvider p) ? p : new ConsoleLogProvider()).GetLogFor("MvxBind");

        public static void Trace(string message, params object[] args) => Log.Log(MvxLogLevel.Trace, () => message, null, args);
        public static void Warning(string message, params object[] args) => Log.Log(MvxLogLevel.Warn, () => message, null, args);
        public static void Error(string message, params object[] args) => Log.Log(MvxLogLevel.Error, () => message, null, args);
    }
}
