/*
 * Builds the history page list for a tool item in one branded tree, overriding the base provider.
 * It first reads the node's flat parent hierarchy; when that has more than two entries, the name
 * of the third entry ("Metric" or "Inch") sets the session user's preferred unit. If the last
 * hierarchy node is a terminal node with no parents, or with a parent whose name contains
 * "ExternalModules", one leaf source entry is returned directly. Otherwise it works out whether
 * the node's root is the brand's secondary root and hands over to the base implementation.
 */
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.ClientRemote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.ProductTree;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.API.Provider.ToolItemsProvider
{
    /// <summary>
    /// History provider for the ZALVERO tool-maker group, which adjusts the unit preference and
    /// short-cuts terminal nodes before falling back to the base history.
    /// </summary>
    public class ToolItemsProviderRenbeRio : ToolItemsProvider
    {
        public ToolItemsProviderRenbeRio(
            IToolSelectionClient toolSelectionClient,
            IToolProductServiceClientWrapper toolProductClient,
            IApplicationSettings applicationSettings)
            : base(toolSelectionClient, toolProductClient, applicationSettings)
        {
        }

        /// <summary>
        /// Helps to extract the history for a tool item
        /// </summary>
        /// <param name="nodeId"></param>
        /// <param name="toolItem"></param>
        /// <param name="skipIfTheOnlyChild"></param>
        /// <param name="getSecondaryRootNode">
        /// Set to true when a secondary root browse tree is going to be populated
        /// </param>
        /// <returns></returns>
        public override IList<IHistoryPage> PopulateHistoryForToolItem(
            IBrandedNodeId nodeId, 
            IToolItem toolItem, 
            bool skipIfTheOnlyChild = true,
            IToolSourceInfoAdditionalInfo toolSourceInfoAdditionalInfo = null,
            bool getSecondaryRootNode = false)
        {
            // This list is filled only on the terminal-node path below; the base call builds its
            // own list.
            IList<IHistoryPage> historyList = new List<IHistoryPage>();

            var parentHierarchyNodes = ToolProductClient.GetParentHierarchyFlatList(nodeId, skipIfTheOnlyChild);

            //If the search requires to skip all child nodes working with single child nodes we will have parentHierarchyNodes count
            //less than 3
            if (parentHierarchyNodes.Count > 2)
            {
                // The entry at index 2, the third in the flat list, is looked up as a tree node
                // under the same brand as the requested node.
                var firstItem = ToolProductClient.FindTreeNode(new BrandedItem(parentHierarchyNodes.ToArray()[2].Id, nodeId.Brand));

                if (firstItem != null)
                {
                    //Switching the user preferences in order to have a valid Switch Metric/Inch link selection (depending on where we are in the installed tree
                    ISession session = ApplicationObjectsProvider.Instance.Get<ISession>();
                    // Stays None unless the node name matches one of the two cases, which in turn
                    // blocks the preference update below.
                    Units userPreferredUnit = Units.None;

                    if (session != null)
                    {
                        IUser user = session.Info.User;
                        switch (firstItem.NodeName)
                        {
                            case "Metric":
                                userPreferredUnit = Units.Metric;
                                break;
                            case "Inch":
                                userPreferredUnit = Units.Inch;
                                break;
                        }

                        // Only the unit and the brands carried over from the current preferences
                        // are real values here; the other fields are None or -1.
                        IUserPreferences userPreferences = new UserPreferences(
                            userPreferredUnit,
                            Units.None,
                            user.Preferences.Brands,
                            -1d,
                            -1d,
                            -1L);

                        // For example, a node named "Metric" stores Metric, while any other name
                        // leaves Units.None and the user's preferences are not touched.
                        if (userPreferredUnit != Units.None)
                        {
                            session.UpdateUserPreferences(user, userPreferences);
                        }
                    }
                }
            }

            var lastClientItem = ToolProductClient.FindTreeNode(new BrandedItem(parentHierarchyNodes.Last().Id, nodeId.Brand));

            if (lastClientItem != null && lastClientItem.IsTerminalNode)
            {
                // The shortcut applies when the terminal node has no parents at all or any parent
                // whose name contains "ExternalModules".
                if (!lastClientItem.ParentNodes.Any() || lastClientItem.ParentNodes.Any(pn => pn.NodeName.Contains("ExternalModules")))
                {
                    string iconImageId = null;
                    string thumbImageId = null;

                    // Each image id is the first id listed for its image type, or null when the
                    // map is missing, lacks the key, or holds an empty list.
                    if (lastClientItem.ImageTypeToId != null && lastClientItem.ImageTypeToId.ContainsKey(NodeImageType.IconImage))
                    {
                        iconImageId = lastClientItem.ImageTypeToId[NodeImageType.IconImage].FirstOrDefault();
                    }

                    if (lastClientItem.ImageTypeToId != null && lastClientItem.ImageTypeToId.ContainsKey(NodeImageType.PELLALIOProductThumbImage))
                    {
                        thumbImageId = lastClientItem.ImageTypeToId[NodeImageType.PELLALIOProductThumbImage].FirstOrDefault();
                    }

                    // The leaf entry carries no extended item infos, no side, no filters and no
                    // numeric ids, but keeps the full image map and the English and secondary
                    // names.
                    TreeItemsLeafSourceInfo assemblySourceInfo = new TreeItemsLeafSourceInfo(
                        lastClientItem.ID,
                        nodeId.Brand,
                        lastClientItem.NodeName,
                        iconImageId,
                        thumbImageId,
                        new List<IToolItemInfoExtended>(),
                        AssemblyToolItemSide.None,
                        (IGroupedFilters)null,
                        (long?)null,
                        (short?)null,
                        lastClientItem.ImageTypeToId,
                        false, 
                        lastClientItem.NodeNameEnglish,
                        lastClientItem.SecondaryNodeName);

                    historyList.Add(assemblySourceInfo);

                    // Returns a one-element list and skips the base history entirely.
                    return historyList;
                }
            }

            var rn = ToolProductClient.GetRootNodeOfNodeId(nodeId.Brand, nodeId.Id);

            // The caller's getSecondaryRootNode argument is not used; this flag is recomputed from
            // the node's actual root.
            bool getSecondaryRoot = false;

            if (rn != null)
            {
                // True only when a root was found and its ID equals the brand's secondary root
                // node ID; with no root the flag stays false.
                getSecondaryRoot = (ToolProductClient.GetSecondaryRootNodeId(nodeId.Brand) == rn.ID);
            }

            return base.PopulateHistoryForToolItem(nodeId, toolItem, skipIfTheOnlyChild, toolSourceInfoAdditionalInfo, getSecondaryRoot);
        }
    }
}
