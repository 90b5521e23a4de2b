/*
 * Keeps the most recent log lines in a fixed-size ring of strings shared by all threads. AppendLog
 * stamps each line with the time and a thread tag and writes it at _endIndex. GetLog returns all
 * kept lines, oldest first. GetLastAsDictionary splits the newest line into lettered chunks.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System;

namespace MiviNor.UI.Droid
{
    public static class CycleLogBuffer
    {
        const int BufferLength = 0xC9;

        /// <summary>
        /// One slot always stays empty to tell full from empty, so at most BufferLength - 1 lines
        /// are kept.
        /// </summary>
        static string[] _buffer = new string[BufferLength];
        static int _startIndex = 0;
        static int _endIndex = 0;

        public static void AppendLog(string s, object[] args)
        {
            var sb = DateTime.Now.ToString("HH:mm:ss.fff ");
            // Background threads are tagged with their two-digit managed thread id. The foreground
            // thread is tagged "UI".
            sb += System.Threading.Thread.CurrentThread.IsBackground ? Thread.CurrentThread.ManagedThreadId.ToString("00 ") : "UI ";
            if (args != null && args.Length > 0)
            {
                // Format placeholders are applied only when arguments are given. Otherwise s is
                // used verbatim, so braces in it need no escaping.
                sb += string.Format(s, args);
            }
            else
            {
                sb += s;
            }
            lock (_buffer)
            {
                _buffer[_endIndex] = sb;
                if(++_endIndex == BufferLength)
                {
                    _endIndex = 0;
                }
                // When the write index catches up with the start, the oldest line is dropped by
                // moving _startIndex forward, wrapping at BufferLength.
                if (_endIndex == _startIndex)
                {
                    if(++_startIndex == BufferLength)
                    {
                        _startIndex = 0;
                    }
                }
            }
        }
    
        public static string GetLog()
        {
            // Equal indices mean nothing has been logged yet, so an empty string is returned.
            if (_startIndex == _endIndex)
            {
                return string.Empty;
            }
            var sb = new StringBuilder();
            int index = _startIndex;
            lock (_buffer)
            {
                while(index != _endIndex)
                {
                    sb.Append(_buffer[index]).Append("\n");
                    if(++index == BufferLength)
                    {
                        index = 0;
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Splits the newest line into 125-character pieces keyed "a", "b" and so on. A
        /// 300-character line gives "a" (125), "b" (125) and "c" (50). Splitting stops at key "u",
        /// which takes the rest however long it is, so there are at most 21 keys. With no line yet,
        /// "a" maps to an empty string.
        /// </summary>
        public static Dictionary<string, string> GetLastAsDictionary()
        {
            var dic = new Dictionary<string, string>();
            int index = _endIndex;
            char c = 'a';
            lock (_buffer)
            {
                // The newest line sits one slot before _endIndex, wrapping to the last slot when
                // _endIndex is 0.
                if(--index < 0)
                {
                    index = BufferLength - 1;
                }
                var str = _buffer[index] ?? string.Empty;
                while(str.Length > 125 && c != 'u')
                {
                    dic[c.ToString()] = str.Substring(0, 125);
                    str = str.Substring(125);
                    c++;
                }

                dic[c.ToString()] = str;
            }
            return dic;
        }

    }
}
