/*
 * Provides one shared logger that funnels every Log and LogSafe overload into the full Log method.
 * That method stamps each entry with a running id and with the first calling class and method
 * outside logging code, then raises LogMsgListeners with all the details. The class writes nothing
 * itself, so subscribers to the event decide what to do with each entry, including how to treat
 * the alsoLogToServer flag. A counter shared by all calls caps how many Log calls may be in
 * progress at once, so a listener that logs again cannot recurse without bound.
 */
using JetBrains.Annotations;

using MiviNor.Client.ServicesInterface;

using MiviNor.Common.Core;
using MiviNor.Common.DrateDex;

using MiviNor.Data;

using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;

using Diag = System.Diagnostics;
using Constants = MiviNor.Enumerations.Constants;

using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;



using MiviNor.Common.Core.Serialization;
using System;
using System.Threading;
using System.Reflection;
using System.Linq;

namespace MiviNor.Client.Services.Utility
{
    public class Logger
    {
        /// <summary>
        /// The single shared instance. The protected constructor means other instances can only
        /// come from subclasses.
        /// </summary>
        public static readonly Logger Current = new Logger();

        private const int MAX_LOG_RECURSION_LEVEL = 3;

        protected Logger()
        {
        }

        public event OnLogMsg LogMsgListeners;
        /// <summary>
        /// Starts at -1 so the first Interlocked.Increment hands out id 0.
        /// </summary>
        protected int _currentLogId = -1;
        /// <summary>
        /// Counts the Log calls in progress on this instance across all threads, not only nested
        /// calls on one thread.
        /// </summary>
        protected int _logRecursionLevel = 0;
        /// <summary>
        /// The trace overloads default to level 3 with server logging off. The exception overloads
        /// use level 1 with server logging on.
        /// </summary>
        public void Log(string msg, bool alsoLogToServer = false)
        {
            Log(Constants.LogMessageType.TraceMessage, 3, null, null, null, msg, null, alsoLogToServer: alsoLogToServer);
        }

        public void LogSafe(string msg, bool alsoLogToServer = false)
        {
            Log(Constants.LogMessageType.TraceMessage, 3, null, null, null, msg, null, alsoLogToServer: alsoLogToServer, safely: true);
        }

        public void Log(Exception ex, bool alsoLogToServer = true)
        {
            // Passes a null context to the overload that takes a context and an exception.
            Log((string)null, ex, alsoLogToServer);
        }

        public void LogSafe(Exception ex, bool alsoLogToServer = true)
        {
            Log(Constants.LogMessageType.Exception, 1, null, null, null, null, null, null, ex, alsoLogToServer, true);
        }

        public void Log(string ctx, Exception ex, bool alsoLogToServer = true)
        {
            Log(Constants.LogMessageType.Exception, 1, ctx, null, null, null, null, null, ex, alsoLogToServer);
        }

        public void Log(int level, string msg, bool alsoLogToServer = false)
        {
            Log(Constants.LogMessageType.TraceMessage, level, null, null, null, msg, null, alsoLogToServer: alsoLogToServer);
        }

        public void Log(string ctx, string msg, bool alsoLogToServer = false)
        {
            Log(Constants.LogMessageType.TraceMessage, 3, ctx, null, null, msg, null, alsoLogToServer: alsoLogToServer);
        }

        public void Log(LogMessageType type = LogMessageType.TraceMessage,
                                      int level = 3,
                                      string context = null,
                                      string subContext = null,
                                      string userContext = null,
                                      string message = null,
                                      string result = null,
                                      int? clientTraceIdOpt = null,
                                      Exception ex = null,
                                      bool alsoLogToServer = false,
                                      bool safely = false)
        {
            try
            {
                // The increment comes before the check, and the finally block always decrements,
                // so the counter stays balanced even on the early return. With a limit of 3, a
                // fourth overlapping call is dropped silently and raises no event.
                if (Interlocked.Increment(ref _logRecursionLevel) > MAX_LOG_RECURSION_LEVEL)
                    return;

                int logId = Interlocked.Increment(ref _currentLogId);

                if (message == null && ex != null)
                {
                    var b = ex.InnerException;
                }

                string className;
                string methodName;
                GetLogStackTraceClassAndMethod(out className, out methodName);

                // Listeners receive the class and method found by the stack walk, not the logger's
                // own frames.
                if (LogMsgListeners != null)
                {
                    LogMsgListeners(logId,
                                    type,
                                    level,
                                    context,
                                    subContext,
                                    userContext,
                                    message,
                                    result,
                                    className,
                                    methodName,
                                    clientTraceIdOpt,
                                    ex,
                                    alsoLogToServer);
                }
            }
            catch (Exception exx)
            {
            }
            finally
            {
                // This runs on every path, including the early return and after an exception from
                // a listener or the stack walk, which the empty catch above discards.
                Interlocked.Decrement(ref _logRecursionLevel);
            }
        }

        /// <summary>
        /// Walks the current call stack from index 2, which skips frame 0 (this method) and frame 1
        /// (its direct caller). It takes the first frame where neither the declaring type's full
        /// name nor the method name contains "log" in any letter case. For example, frames in
        /// MiviNor.Client.Services.Utility.Logger are skipped, and so is a method named
        /// LoadCatalog, because "catalog" contains "log". If no frame qualifies, it returns false
        /// and both outputs stay null.
        /// </summary>
        public static bool GetLogStackTraceClassAndMethod(out string className, out string methodName)
        {
            className = methodName = null;

            var stackTrace = new System.Diagnostics.StackTrace();
            var frame = stackTrace.GetFrames();
            for (int i = 2; i < frame.Count(); i++)
            {
                var callingFrame = frame[i];
                string methodName0 = callingFrame.GetMethod().Name;
                string className0 = callingFrame.GetMethod().DeclaringType.FullName;
                if (!className0.ToLowerInvariant().Contains("log") &&
                    !methodName0.ToLowerInvariant().Contains("log"))
                {
                    if (className == null)
                        className = className0;

                    if (methodName == null)
                        methodName = methodName0;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Signature of the LogMsgListeners event. className and methodName come from
        /// GetLogStackTraceClassAndMethod and are null when no calling frame qualified.
        /// </summary>
        public delegate void OnLogMsg(int       logId,
                                      LogMessageType type,
                                      int               level,
                                      string            context,
                                      string            subContext,
                                      string            userContext,
                                      string            msg,
                                      [CanBeNull] string result,
                                      string            className,
                                      string            methodName,
                                      int?              clientTraceIdOpt,
                                      Exception        ex,
                                      bool              alsoLogToServer);
    }
}
