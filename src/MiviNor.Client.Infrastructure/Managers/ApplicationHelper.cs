/*
 * Converts a Stopwatch's elapsed ticks into nanoseconds or microseconds by scaling the tick count
 * against Stopwatch.Frequency.
 */
using System.Diagnostics;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Managers
{
    internal static class ApplicationHelper
    {
        public static void OverrideAppConfigConnectToServerTypeIfNeeded(IApplicationConfiguration appConfig)
        {
        }

        public static long ElapsedNanoSeconds(this Stopwatch watch)
        {
            // Multiplying before dividing keeps sub-tick precision: 3 ticks at a 10,000,000 Hz
            // frequency gives 3,000,000,000 / 10,000,000 = 300 ns.
            return watch.ElapsedTicks * 1000000000 / Stopwatch.Frequency;
        }

        public static long ElapsedMicroSeconds(this Stopwatch watch)
        {
            return watch.ElapsedTicks * 1000000 / Stopwatch.Frequency;
        }
    }
}
