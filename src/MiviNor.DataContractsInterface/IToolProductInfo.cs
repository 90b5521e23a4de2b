using System.Collections.Generic;

using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContractsInterface
{
    /// <summary>
    /// Catalog data for one tool product.
    /// </summary>
    public interface IToolProductInfo : IDatabaseObject
    {
        string MaterialNumber { get; }
        string CatalogNumber { get; set; }
        string CatalogNumberAlt { get; set; }
        string Grade { get; set; }
        string Description { get; set; }
        Brand Brand { get; }
        string OtherBrandDescription { get; }
        /// <summary>
        /// SourceBrand and SourceObjectId are null when the product has no source in another brand.
        /// </summary>
        Brand? SourceBrand { get; }
        string SourceBrandImageName { get; }
        long? SourceObjectId { get; }
        /// <summary>
        /// This is only used internally on the server. It is not sent to the clients.
        /// </summary>
        string McPartNumber { get; set; }
        /// <summary>
        /// Part numbers used for inventory; the string form is meant only for display.
        /// </summary>
        List<string> InventoryPartNumbers { get; }
        string InventoryPartNumbersForDisplayOnly { get; }
        /// <summary>
        /// Spare parts that go with this product.
        /// </summary>
        IList<IToolProductSparePart> SpareParts { get; }
        string ToolProductImageFileName { get; }
        string SparePartImageFileName { get; }
        /// <summary>
        /// Only used on the server and in data upload.  This is the node id of
        /// the parent tool product node in MetaAdvisor.
        /// </summary>
        long ParentNodeId { get; set; }

        /// <summary>
        /// Is the tool sold as a spare part of a pre-exisitng assembly?
        /// This will be non-null if TotalNetPrice is non-null.
        /// </summary>
        bool? IsSparePart { get; }
        /// <summary>
        /// Null when it is not known whether this is a custom tool.
        /// </summary>
        bool? IsCustomTool { get; set; }

        /// <summary>
        /// Lifecycle status of the product.
        /// </summary>
        ToolStatus Status { get; set; }

        /// <summary>
        /// True when the machine adapter advisor can be used with this product.
        /// </summary>
        bool SupportsMachineAdapterAdvisor { get; }
    }

    /// <summary>
    /// Replacement candidates split by whether they connect; each ItemIsConnectable check tests
    /// membership by object id.
    /// </summary>
    public interface IToolProductReplacements
    {
        List<IParentChildObject> ConnectableReplacements { get; set; }
        List<IParentChildObject> NonConnectableReplacements { get; set; }
        bool HasReplacements();
        bool HasConnectables();
        bool HasNonConnectables();
        bool ItemIsConnectable(long objectId);
        bool ItemIsNotConnectable(long objectId);
    }

    /// <summary>
    /// One spare part of a tool product, with the quantity needed and whether it is included.
    /// </summary>
    public interface IToolProductSparePart : IDatabaseObject
    {
        string MaterialNumber { get; set; }
        string CatalogNumber { get; set; }
        string CatalogNumberAlt { get; set; }
        string Description { get; set; }
        string McPartNumber { get; set; }
        List<string> InventoryPartNumbers { get; }
        int Quantity { get; set; }
        string ImageFileName { get; set; }
        bool IsIncluded { get; set; }
        /// <summary>
        /// Material number of the part that replaces this one, when there is one.
        /// </summary>
        string ReplacementMaterialNumber { get; set; }
        ToolStatus ToolStatus { get; set; }
    }

    /// <summary>
    /// Spare parts grouped per tool item id.
    /// </summary>
    public interface IToolProductSpareParts
    {
        Dictionary<long, List<IToolProductSparePart>> ToolItemSpareParts { get; set; }
    }

    /// <summary>
    /// Defines the output of the stored proc sp_tool_product_tree_by_root_node_id_sel,
    /// which defines structure of our top-to-bottom structure of tool products.
    /// 
    /// Metalworking uses our product tree information to product the material number
    /// selector in the ItemDisplayForm (see ToolProductInPartitionPanel).
    /// </summary>
    public interface IToolProductTree
    {
        /// <summary>
        /// This applies to the entire structure.  This is the latest content
        /// available on the server, not an indication of the last time we
        /// refreshed the tool product tree.
        /// </summary>
        System.DateTime LastModifiedUtc { get; set; }

        /// <summary>
        /// Id of the node at the top of the tree that ParentToChild starts from.
        /// </summary>
        long RootNodeId { get; set; }

        /// <summary>
        /// 
        ///     - Walk parent to children relationships until all items are stablized (won't be moved again)
        ///     - Insert missing child nodes to ChildlessNodes
        /// 
        /// When displaying the tool library tree in MC, we need to know the full structure in order to 
        /// mark nodes yellow and move nodes appropriately if we get a message from the server that
        /// we have new tools installed.
        /// </summary>
        IEnumerable<IObjectIdPair> ParentToChild { get; set; }

        /// <summary>
        /// 
        ///     - Get a list of child nodes from ToolProductTreeInfo ie
        ///         if Nodes is (8,7,10,6) then childlessNode = [ 10,6 ]
        /// </summary>
        IEnumerable<IToolProductTreeNode> Nodes { get; set; }
    }

    /// <summary>
    /// Much of this information is defined in the context of the node browser on the
    /// right side of the partition panel in MetaCarbide.  The information in this class
    /// if used to display nodes in that browser.
    /// </summary>
    public interface IToolProductTreeNode : IToolProductTreeNodeCount, IDatabaseObject
    {

        /// <summary>
        /// Concatenation of all items from root node to node id separated by spaces.
        /// </summary>
        string NodeNameUnique { get; set; }
        /// <summary>
        /// Same information as NodeNameUnique; but culture invariant.
        /// </summary>
        string NodeName { get; set; }
        /// <summary>
        /// Contains the node name in English (for partition panel)
        /// </summary>
        string NodeNameEnglish { get; set; }

        /// <summary>
        /// Same information as NodeNameEnglish; but formatted for display in URLs.
        /// </summary>
        string NodeNameForUrl { get; set; }
        /// <summary>
        /// Concatenation of the last three nodes in the tree, starting with parent node to node
        /// id separated by spaces.  When this string is empty, MetaCarbide displays NodeNameUnique
        /// in the node browser.
        /// </summary>
        string ExtendedNodeName { get; set; }
        /// <summary>
        /// Description of node at one level higher in the tree from the current.
        /// </summary>
        string SecondaryNodeName { get; set; }
        /// <summary>
        /// List of images that allow the user to identify this category of tools.
        /// </summary>
        List<string> PrimaryImages { get; set; }
        /// <summary>
        /// Same as PrimaryImages, but provided for cut tools to display additional
        /// images in the left panel of the node browser.  Other tool types usually
        /// have this empty.
        /// </summary>
        List<string> ArtworkImages { get; set; }
        /// <summary>
        /// Indicates whether the parent item has tools.  The only time MetaCarbide
        /// checks this field is when the user chooses a node at the far top/left
        /// corner of the node browser.  If that's true, MetaCarbide doesn't display
        /// any tools in the tool list.  As childless nodes automatically contain
        /// tools, we don't need to check this in the index.htm.  This field may
        /// be left over from the old MetalMax.
        /// </summary>
        bool IsTerminalNode { get; set; }
        /// <summary>
        /// In Metalworking, displayed in the node browser.  These are derived from
        /// the BENEFITS collection of BULLETS4 collection in MetaAdvisor.
        /// </summary>
        List<string> DescriptionBullets { get; set; }
        /// <summary>
        /// As of 5/2016 no programmatic uses of this.  Likely used in a future version
        /// of index.htm. that contains the browse by application mode.
        /// </summary>
        List<long> LogicalChildren { get; set; }
        /// <summary>
        /// As of 5/2016 no programmatic uses of this.  MetaAdvisor sets this
        /// as the number of parents to a given element.  This allows us to
        /// have a single tag string to describe things hanging off different
        /// parts of the tree.
        /// </summary>
        long LogicalLevel { get; set; }
        /// <summary>
        /// String containing url to open a technical document.  This must be
        /// a url as technical documents might be on remote servers.
        /// </summary>
        Dictionary<TechnicalDocType, string> TechnicalDocsUrls { get; set; }
    }

    /// <summary>
    /// Provided to allow client code to see the item count and node type independent
    /// of other information contained in the node.  This allows a client to maintain
    /// this count in memory if a node is colored yellow because items below some element
    /// have changed.
    /// 
    /// The client-side visualization of tool counts is no longer used.  We've elected
    /// instead to ask the user to refresh the node when it turns yellow.
    /// </summary>
    public interface IToolProductTreeNodeCount : IDatabaseObject
    {
        /// <summary>
        /// Will be zero on MAOL non-terminal nodes as those are not represented to
        /// the user as being cutting tools.  Will be zero on the MAOL part of a cut
        /// tool node as those will be covered using information in ToolCatalog.
        /// NodeType.
        /// </summary>
        long ToolItemCount { get; set; }
        /// <summary>
        /// Contains information about whether this node describes cut tools that
        /// use catalog information as a terminal node of their structure.  or
        /// macro information as denoted by the MAOL.  Node types are defined in
        /// the NodeType`1 object in MetaAdvisor.
        /// </summary>
        NodeType NodeType { get; set; }
    }
}
