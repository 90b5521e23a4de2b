/*
 * Writes a message to Android logcat under a fixed tag, at debug or error level, and also appends
 * the message and its arguments to CycleLogBuffer.
 */
using Android.Util;

namespace MiviNor.UI.Droid
{
    static class AndroidLogBuffer
    {
        const string LogTag = "MiviNor";

        public static void LogFunction(string s, object[] objects)
        {
            // Format arguments are passed to Log only when there are some; a null or empty array
            // uses the plain-message overload.
            if (objects != null && objects.Length != 0)
            {
                Log.Debug(LogTag, s, objects);
            }
            else
            {
                Log.Debug(LogTag, s);
            }
            CycleLogBuffer.AppendLog(s, objects);
        }

        public static void ErrorFunction(string s, object[] objects)
        {
            if (objects != null && objects.Length != 0)
            {
                Log.Error(LogTag, s, objects);
            }
            else
            {
                Log.Error(LogTag, s);
            }
            CycleLogBuffer.AppendLog(s, objects);
        }
    }
}
