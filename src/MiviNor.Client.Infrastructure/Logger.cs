/*
 * Provides a static debug-logging surface keyed by category flags. As written, every query reports
 * the category disabled, and the write, console and prompt methods return without output. The
 * members that return strings give empty text or null.
 */
using System;

namespace MiviNor.Client.Infrastructure
{
    public class Logger
    {
        #region Enums

        /// <summary>
        /// Each member other than None is a distinct power of two, so categories can be combined
        /// with bitwise OR.
        /// </summary>
        public enum DebugEnum
        {
            None = 0,
            Always = 2,
            Methods = 4,
            ToolAssembly = 8,
            ToolBuilder = 16,
            Filter = 32,
            Navigation = 64,
            ToolItems = 128,
            ToolItemsCount = 256,
            Images = 512,
            Performance = 1024,
            Properties = 2048,
            View = 4096,
            Files = 8192
        }
        #endregion

        /// <summary>
        /// Only this class can set it and no code here does, so it stays false.
        /// </summary>
        public static bool ReadableConsoleExists { get; private set; }

        #region Console
        public static void ConsoleStart()
        {
           
        }
        public static void ConsoleEnd()
        {
            
        }
        #endregion

        public static bool IsEnabled(DebugEnum debugType)
        {
            // Checks against the Always category; because IsDebugType returns false, the result is
            // false for every input.
            return IsDebugType(DebugEnum.Always, debugType);
        }

        private static bool IsDebugType(DebugEnum suggestedDebugType, DebugEnum debugType)
        {
            return false;
        }


        public static void LastMethodCalled()
        {
            
        }

        public static string PreviousMethodCalled()
        {
            return "";
        }

        public static void WriteLine(string str, DebugEnum dt)
        {
        }


        public static void WriteLine(DebugEnum dt, params string[] notes)
        {
        }

        public static void WriteWarningLine(DebugEnum dt, params string[] notes)
        {
        }

        public static void WriteException(Exception ex, DebugEnum dt, params string[] notes)
        {
        }



        public static void Write(string str, DebugEnum dt)
        {
        }

        private static string MethodCalled(int stack)
        {
            return null;
        }

        /// <summary>
        /// Returns null whatever the question or beep flag, so callers must handle a null answer.
        /// </summary>
        public static string AskQuestionGetAnswer(string question, bool beep = true)
        {
            return null;
        }
        private static void RaiseConsole()
        {
        }
    }
}
