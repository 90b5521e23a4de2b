/*
 * Locates model files in one cache directory and reports whether a usable copy exists and when it
 * was last written. Callers pass a bare file name, and every method rebuilds the full path from
 * the cache directory on each call.
 */
using System;
using System.IO;
using MiviNor.Common.Core;

namespace MiviNor.API.ModelVisualization
{
    internal class ModelFileCache
    {
        public ModelFileCache()
        {
            var xPath = CommonUtil.GetCachePath();
            Directory.Exists(xPath);
        }
        public bool IsAssemblyInCache(string modelFilename)
        {
            var xTarget = PathToModelFile(modelFilename);
            if (!File.Exists(xTarget))
            {
                return false;
            }
            // A zero-length file counts as absent. It is deleted when possible, and a failed
            // delete is ignored, so the next download can recreate it.
            if (new FileInfo(xTarget).Length == 0)
            {
                try
                {
                    File.Delete(xTarget);
                }
                catch (Exception)
                {
                    // Must be in use by another instance.
                }
                return false;
            }
            return true;
        }

        public DateTime? GetCachedFileLastModifiedUtc(string modelFilename)
        {
            string xTarget = PathToModelFile(modelFilename);
            if (File.Exists(xTarget) == false)
            {
                return null;
            }
            // The local write time is converted to UTC, matching the UTC server time that
            // ModelStore stamps on the file after a download.
            return File.GetLastWriteTime(xTarget).ToUniversalTime();
        }

        public string PathToModelFile(string modelFilename)
        {
            return Path.Combine(CommonUtil.GetCachePath(), modelFilename);
        }
    }
}
