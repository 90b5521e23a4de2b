/*
 * Logs the process memory figures for private dirty, PSS and shared dirty from Android's
 * Debug.MemoryInfo. It keeps the last snapshot as a baseline, so later calls can report the change
 * since then.
 */
using static Android.OS.Debug;
using static MiviNor.CommonMobile.Logger;

namespace MiviNor.UI.Droid
{
    public class MemoryUsageLogger : IMemoryUsageLogger
    {
        private MemoryInfo _lastMemoryInfo;
        public void ShowDiff(string tag)
        {
            Log.Info($"{tag}: {GetDiff()}");
        }

        public void Show(string tag)
        {
            Log.Info($"{tag}: {Get()}");
        }

        /// <summary>
        /// Each figure is printed as its change followed by the new total in parentheses. For
        /// example, private dirty going from 1000 to 1200 prints "PD 200(1200)".
        /// </summary>
        private static string GetDiff(MemoryInfo newInfo, MemoryInfo lastInfo)
        {
            return string.Format("\tPD {0}({1}) Pss {2}({3}) SD {4} ({5})",
                newInfo.TotalPrivateDirty - lastInfo.TotalPrivateDirty, newInfo.TotalPrivateDirty,
                newInfo.TotalPss - lastInfo.TotalPss, newInfo.TotalPss,
                newInfo.TotalSharedDirty - lastInfo.TotalSharedDirty, newInfo.TotalSharedDirty);
        }

        public string GetDiff()
        {
            // With no baseline yet, this falls back to a plain snapshot, and that call also stores
            // the baseline.
            if (_lastMemoryInfo == null)
            {
                return Get();
            }
            var info = GetMemoryInfo();
            var diff = GetDiff(info, _lastMemoryInfo);
            _lastMemoryInfo = info;
            return diff;
        }

        /// <summary>
        /// Also resets the baseline, so a later GetDiff measures the change from this call.
        /// </summary>
        public string Get()
        {
            _lastMemoryInfo = GetMemoryInfo();
            return Get(_lastMemoryInfo);
        }

        private static string Get(MemoryInfo info)
        {
            return string.Format("\tPD {0} Pss {1} SD {2}", info.TotalPrivateDirty, info.TotalPss, info.TotalSharedDirty);
        }

        private MemoryInfo GetMemoryInfo()
        {
            var memoryInfo = new MemoryInfo();
            Android.OS.Debug.GetMemoryInfo(memoryInfo);
            return memoryInfo;
        }
    }
}
