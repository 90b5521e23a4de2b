// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// ToolProduct.svc — a brand's product tree, built from the nodes and items of catalogue.xml.
using System.Collections.Generic;
using System.Linq;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

namespace MiviNorServer
{
    public static class ToolProductService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            router.Add("ToolProduct", "GetToolProductTree", call =>
            {
                state.RequireSession(call);
                return ProductTree(catalogue, call.Arg(MiviNor.Common.Core.ArgumentNames.RootName));
            });
        }

        /// <summary>The tree under the brand root of that name: every node below it, with its count of items.</summary>
        public static ToolProductTree ProductTree(Catalogue catalogue, string rootName)
        {
            var root = catalogue.Nodes.FirstOrDefault(n => n.ParentId == 0 && n.Brand.ToString() == rootName)
                ?? throw ServiceFault.Argument("rootName", "There is no product tree named '" + rootName + "'.");
            var nodes = new List<CatalogueEntry> { root };
            for (int i = 0; i < nodes.Count; i++)
                nodes.AddRange(catalogue.Nodes.Where(n => n.ParentId == nodes[i].Id));
            return new ToolProductTree
            {
                RootNodeId = root.Id,
                LastModifiedUtc = catalogue.LoadedUtc,
                ParentToChild = nodes.Where(n => n != root).Select(n => (IObjectIdPair)new ObjectIdPair { FirstId = n.ParentId, SecondId = n.Id }).ToList(),
                Nodes = nodes.Select(n => (IToolProductTreeNode)new ToolProductTreeNode
                {
                    ObjectId = n.Id,
                    NodeName = n.Name,
                    NodeNameEnglish = n.Name,
                    NodeNameUnique = n.Name,
                    NodeType = NodeType.Node,
                    IsTerminalNode = catalogue.Nodes.All(c => c.ParentId != n.Id),
                    ToolItemCount = ItemsUnder(catalogue, n.Id).Count(),
                    LogicalChildren = catalogue.Nodes.Where(c => c.ParentId == n.Id).Select(c => c.Id).ToList()
                }).ToList()
            };
        }

        /// <summary>The items of a node and of every node below it.</summary>
        public static IEnumerable<CatalogueEntry> ItemsUnder(Catalogue catalogue, long nodeId) =>
            catalogue.Items.Where(i => i.ParentId == nodeId)
                .Concat(catalogue.Nodes.Where(n => n.ParentId == nodeId).SelectMany(n => ItemsUnder(catalogue, n.Id)));
    }
}
