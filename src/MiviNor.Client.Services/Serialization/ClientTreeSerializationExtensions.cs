using System;
using System.Collections.Generic;
using System.IO;
using MiviNor.Client.Serializable.Api;

namespace MiviNor.Client.Services.Serialization
{
    public static class ClientTreeSerializationExtensions
    {
        private static ProtobufCacheSerializer _serializer;

        public static ProtobufCacheSerializer Serializer
        {
            get { return _serializer ?? (_serializer = new ProtobufCacheSerializer()); }
        }

        /// <summary>
        /// Results are memoized per path for the life of the process. Repeated calls return the
        /// same instance until Serialize writes that path again. Any failure deletes the file so it
        /// gets rebuilt, then rethrows.
        /// </summary>
        public static T Deserialize<T>(string treeCacheFilePath) where T : ClientTree
        {
            T tree;
            try
            {
                if (DeserializedObjectsCache.ContainsKey(treeCacheFilePath))
                {
                    return (T)DeserializedObjectsCache[treeCacheFilePath];
                }

                using (FileStream stream = new FileStream(treeCacheFilePath, FileMode.Open, FileAccess.Read))
                {
                    tree = Serializer.Deserialize(stream, null, typeof(T)) as T;
                    stream.Close();
                    DeserializedObjectsCache[treeCacheFilePath] = tree;
                }
            }
            catch (Exception)
            {
                // Because tree is probably corrupt, we want to make sure we have a way to recover -- so we delete the tree
                File.Delete(treeCacheFilePath);
                throw;
            }

            return tree;
        }

        public static bool IsCacheFileValid<T>(this string treeCacheFilePath, DateTime lastFileSerializationFormatChangeUtc) where T : ClientTree
        {
            bool result = false;

            try
            {
                if (File.Exists(treeCacheFilePath))
                {
                    // A file written before the last format change counts as stale and is not
                    // read.
                    if (File.GetLastWriteTimeUtc(treeCacheFilePath) < lastFileSerializationFormatChangeUtc)
                    {
                        return false;
                    }

                    // Deserializing a clientTree object to check the validity of the cacheFile.
                    // Also note that this object will remain in the cache and be used while creating the Tree.
                    ClientTree tree = Deserialize<T>(treeCacheFilePath) as ClientTree;

                    if (tree != null)
                    {
                        // Save stamps Version from CurrentVersion, so a mismatch means another
                        // tree version wrote the file.
                        result = (tree.Version == tree.CurrentVersion);
                    }
                }
            }
            catch (Exception)
            {
                // Problems deserializing the file should be ignored because
                // we just want to re-cache the file.
                result = false;
            }

            return result;
        }

        private static readonly Dictionary<string, object> DeserializedObjectsCache = new Dictionary<string, object>();

        public static void Serialize(this ClientTree clientTree, string treeCacheFilePath)
        {
            using (FileStream stream = new FileStream(treeCacheFilePath, FileMode.Create))
            {
                clientTree.Version = clientTree.CurrentVersion;
                Serializer.Serialize(stream, clientTree);
                stream.Close();
                // Drops the memoized copy so the next Deserialize reads the file just written.
                if (DeserializedObjectsCache.ContainsKey(treeCacheFilePath))
                {
                    DeserializedObjectsCache.Remove(treeCacheFilePath);
                }
            }
        }
    }
}
