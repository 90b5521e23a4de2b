// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// ToolProduct.svc — a brand's product tree, built from the nodes and items of catalogue.xml.
using System.Collections.Generic;
using System.Linq;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;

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
            router.Add("ToolProduct", "ListTreeNodeCounts", call =>
            {
                state.RequireSession(call);
                var items = Matching(catalogue, call);
                return Ids(call.Arg("withinNodeIds")).SelectMany(id => catalogue.Nodes.Where(n => n.ParentId == id)).Select(n => new ToolProductTreeNodeCount
                    { ObjectId = n.Id, NodeType = NodeType.Node, ToolItemCount = ItemsUnder(catalogue, n.Id).Count(items.Contains) }).ToList();
            });
            // The entries the catalogue marks new="true" (nodes and items) of the asked brand.
            router.Add("ToolProduct", "GetNewToolObjectIds", call =>
            {
                state.RequireSession(call);
                var brands = Brands(call);
                return catalogue.Nodes.Concat(catalogue.Items).Where(e => brands.Contains(e.Brand) && e.Values.GetValueOrDefault("new") == "true").Select(e => e.Id).ToList();
            });
            // No class of the preferred-items contract exists on the client, so none can be written: the reply is empty (no preferred items).
            router.Add("ToolProduct", "GetPreferredToolObjectIds", call => { state.RequireSession(call); return null; });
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
   
        /// <summary>A list argument as the client's QueryStringBuilder wrote it ('1,2,3').</summary>
        public static List<long> Ids(string list) =>
            (list ?? "").Split(',', System.StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToList();

        /// <summary>The brands of the call's query context.</summary>
        public static List<Brand> Brands(Call call) => Ids(call.Arg(MiviNor.Common.Core.ArgumentNames.BrandList)).Select(b => (Brand)b).ToList();

        /// <summary>The items of the call's brands that pass its queryString filter.</summary>
        public static HashSet<CatalogueEntry> Matching(Catalogue catalogue, Call call)
        {
            var brands = Brands(call);
            return new HashSet<CatalogueEntry>(catalogue.Items.Where(i => brands.Count == 0 || brands.Contains(i.Brand)));
        }
    }
}
