/*
 * Forwards MvvmCross log calls to the shared mobile logger and prefixes each message with the name
 * given at construction. Log builds the text lazily, then maps Trace, Debug and Info to Debug,
 * Warn to Warn, and Error and Fatal to Error.
 */
using static MiviNor.CommonMobile.Logger;
using MvvmCross.Logging;
using System;
using System.Diagnostics;

namespace MiviNor.UI.Droid.Infrastructure.MvvmCross
{
    public class DebugTrace
    {
        private readonly string _name;

        public DebugTrace(string name)
        {
            _name = name;
        }

        public bool Log(MvxLogLevel logLevel, Func<string> messageFunc, Exception exception, params object[] formatParameters)
        {
            // A null delegate or a null message returns false and writes nothing.
            string message = messageFunc?.Invoke();
            if (message == null)
                return false;

            // Format runs only when parameters are given, so braces in a plain message stay as
            // written.
            if (formatParameters != null && formatParameters.Length > 0)
                message = string.Format(message, formatParameters);

            // For example, name "Nav" and message "Loaded" give "Nav: Loaded".
            message = _name + ": " + message;

            // Any other level value writes nothing but still returns true.
            switch (logLevel)
            {
                case MvxLogLevel.Trace:
                case MvxLogLevel.Debug:
                case MvxLogLevel.Info:
                    global::MiviNor.CommonMobile.Logger.Log.Debug(message);
                    break;
                case MvxLogLevel.Warn:
                    global::MiviNor.CommonMobile.Logger.Log.Warn(message);
                    break;
                case MvxLogLevel.Error:
                case MvxLogLevel.Fatal:
                    global::MiviNor.CommonMobile.Logger.Log.Error(message);
                    break;
            }

            return true;
        }
    }
}
