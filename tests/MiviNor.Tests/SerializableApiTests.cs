using MiviNor.Client.Serializable.Api;
using MiviNor.Client.Services.Serialization;
using Xunit;

namespace MiviNor.Tests
{
    // The product tree goes to a cache file and back the way the client caches it; a child's
    // parent link must come back as the same root object, not a copy.
    public class SerializableApiTests
    {
        [Fact]
        public void ProductTreeCacheFileRoundTripKeepsNodeReferences()
        {
            var root = new ClientToolProductTreeNode { ID = 1, NodeName = "Root" };
            var child = new ClientToolProductTreeNode { ID = 2, NodeName = "Fine Boring" };
            root.ChildNodeIds.Add(2);
            root.ChildNodes.Add(child);
            child.ParentNodeIds.Add(1);
            child.ParentNodes.Add(root);
            var tree = new ClientIToolProductTree { RootNodeId = 1, RootNode = root };
            var path = Path.GetTempFileName();
            try
            {
                tree.Serialize(path);
                var read = ClientTreeSerializationExtensions.Deserialize<ClientIToolProductTree>(path);

                Assert.Equal(tree.CurrentVersion, read.Version);
                Assert.Equal(1, read.RootNodeId);
                var readChild = Assert.Single(read.RootNode.ChildNodes);
                Assert.Equal("Fine Boring", readChild.NodeName);
                Assert.Same(read.RootNode, Assert.Single(readChild.ParentNodes));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
