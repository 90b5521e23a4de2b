/*
 * Keeps a process-wide map from tags to localized names, filled by Add and read by Get.
 */
using System.Collections.Concurrent;

namespace MiviNor.Data
{
    public static class LocalizedResources
    {
        public enum Tags
        {
            MyAccount,
            SearchTools,
            MachiningStrategy,
            ToolAdvisor,
            EndMillTool,
            IndexableMillTool,
            ModularDrillTool,
            DrillTool,
            TurningTool,
            IndexableDrillTool,
            Search,
            FeedsAndSpeeds,
            Features,
            Tools,
            Machines,
            FnValueOptimized,
            TurningAvoidCombinations,
            FeedRecommendationTurningInsertOnly,
            ReplacementBreadcrumb,
        }

        private static readonly ConcurrentDictionary<Tags, string> _concurrentDictionary = new ConcurrentDictionary<Tags, string>();

        /// <summary>
        /// TryAdd keeps the first name registered for a tag and ignores later ones.
        /// </summary>
        public static void Add(Tags tag, string name)
        {
            _concurrentDictionary.TryAdd(tag, name);
        }

        /// <summary>
        /// Returns null for a tag that was never added.
        /// </summary>
        public static string Get(Tags tag)
        {
            _concurrentDictionary.TryGetValue(tag, out var localizedTagName);
            return localizedTagName;
        }
    }
}
