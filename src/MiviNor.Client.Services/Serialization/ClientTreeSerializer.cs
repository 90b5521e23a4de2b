/*
 * Writes a tree's node-ID-to-node map into numbered cache files derived from one path, and reads
 * them back. Serialize puts the whole map into file 0. SerializeByLevels splits the tree into
 * bands of subtreeHeight levels, one file per band. Deserialize reads files from index 0 until the
 * first missing one and adds each partial dictionary to the tree. Both writers first delete the
 * existing numbered files, so that fewer new files cannot leave stale higher-numbered ones to be
 * read back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiviNor.Client.Serializable.Api;

namespace MiviNor.Client.Services.Serialization
{
    internal class ClientTreeSerializer
    {

        private readonly string _basePath;
        private readonly string _extension;

        public ClientTreeSerializer(string path)
        {
            _extension = Path.GetExtension(path);
            // For "C:\cache\tree.bin" the base is "C:\cache\tree" and the files are
            // "C:\cache\treeLevel0.bin", "treeLevel1.bin" and so on.
            _basePath = Path.GetDirectoryName(path) + @"\" + Path.GetFileNameWithoutExtension(path);
        }

        public void Serialize(ClientIToolProductTree tree)
        {
            RemoveExistingCacheFiles();
            using (FileStream stream = new FileStream(GetTreeCacheFilename(0), FileMode.Create))
            {
                ClientTreeSerializationExtensions.Serializer.Serialize(stream, tree.NodeIdToTreeNode);
                stream.Close();
            }
        }

        public void SerializeByLevels(ClientIToolProductTree tree, int subtreeHeight = 4)
        {
            RemoveExistingCacheFiles();

            // With subtreeHeight 4, file 0 holds depths 0–3 and file 1 holds depths 4–7. The inner
            // loop leaves idsOnCurrentLevel at the first depth of the next band, and currentLevel
            // counts files, not depths.
            var idsOnCurrentLevel = new List<long> { tree.RootNodeId };
            int currentLevel = 0;

            // Ends when a band yields no child IDs. File 0 is written even when the root has no
            // children.
            while (idsOnCurrentLevel.Any()) // current level has nodes
            {
                var idsOnNextLevel = new List<long>();

                var subtreeNodes = new Dictionary<long, ClientToolProductTreeNode>(); // dictionary of nodes in current and lower levels, index = current level, remembered for the duration of current loop

                for (int i = 0; i < subtreeHeight; i++) // iterates over levels
                {
                    idsOnNextLevel = new List<long>();

                    foreach (long id in idsOnCurrentLevel)
                    {
                        // Skips IDs already taken within this band. subtreeNodes is recreated for
                        // each band, so an ID met again in a later band is written again. An ID
                        // missing from NodeIdToTreeNode throws KeyNotFoundException.
                        if (!subtreeNodes.ContainsKey(id))
                        {
                            ClientToolProductTreeNode node = tree.NodeIdToTreeNode[id];
                            subtreeNodes.Add(id, node);
                            idsOnNextLevel.AddRange(node.ChildNodeIds);
                        }
                    }

                    idsOnCurrentLevel = idsOnNextLevel;
                }

                using (FileStream stream = new FileStream(GetTreeCacheFilename(currentLevel), FileMode.Create))
                {
                    ClientTreeSerializationExtensions.Serializer.Serialize(stream, subtreeNodes);
                    stream.Close();
                }

                currentLevel += 1;
            }
        }

        public void Deserialize(ClientIToolProductTree tree)
        {
            // Stops at the first gap in the numbering, so files after a missing index are not
            // read.
            for (int i = 0; File.Exists(GetTreeCacheFilename(i)); i++)
            {
                Dictionary<long, ClientToolProductTreeNode> partialTree;

                using (FileStream stream = new FileStream(GetTreeCacheFilename(i), FileMode.Open))
                {
                    partialTree = ClientTreeSerializationExtensions.Serializer.Deserialize(stream, null, typeof(Dictionary<long, ClientToolProductTreeNode>))
                        as Dictionary<long, ClientToolProductTreeNode>;

                    stream.Close();
                }

                tree.Add(partialTree);
            }
        }

        public static bool IsCacheFilePresent(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }

            string extension = Path.GetExtension(path);
            string basePath = Path.GetDirectoryName(path) + @"\" + Path.GetFileNameWithoutExtension(path);

            // Requires both the given path and its Level0 file to exist.
            return File.Exists(basePath + @"Level" + 0.ToString() + extension);
        }

        private string GetTreeCacheFilename(int index) { return _basePath + @"Level" + index.ToString() + _extension; }

        private void RemoveExistingCacheFiles()
        {
            // Deletes only the unbroken run from index 0.
            for (int i = 0; File.Exists(GetTreeCacheFilename(i)); i++)
            {
                File.Delete(GetTreeCacheFilename(i));
            }
        }
    }
}
