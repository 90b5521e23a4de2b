/*
 * Builds the history pages for a tool item in the Quavarix product tree. It first fetches the
 * node's flat parent hierarchy. When that list has more than three entries, the node at index 3 is
 * looked up, and its name, "Inch" or "Metric", sets the current session user's unit preference. It
 * then looks up the last hierarchy node. A terminal node with no parents becomes a single leaf
 * page carrying its drawing ids, and any other node is handed to the base provider's history.
 */
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.ClientRemote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.ProductTree;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.API.Provider.ToolItemsProvider
{
    /// <summary>
    /// Quavarix history: the user's unit preference may be updated from the selected path first,
    /// then one stand-alone entry or the base history is returned.
    /// </summary>
    public class ToolItemsProviderQuavarix : ToolItemsProvider
    {
        public ToolItemsProviderQuavarix(IToolSelectionClient toolSelectionClient, IToolProductServiceClientWrapper toolProductClient, IApplicationSettings applicationSettings):base(toolSelectionClient, toolProductClient, applicationSettings)
        {
        }

        /// <summary>
        /// skipIfTheOnlyChild is passed both to the hierarchy lookup here and to the base call, so
        /// both paths work from the same hierarchy shape.
        /// </summary>
        public override IList<IHistoryPage> PopulateHistoryForToolItem(IBrandedNodeId nodeId, IToolItem toolItem, bool skipIfTheOnlyChild = true, IToolSourceInfoAdditionalInfo toolSourceInfoAdditionalInfo = null, bool getSecondaryRootNode = false)
        {
            IList<IHistoryPage> returnedList = new List<IHistoryPage>();
            var nodeIdHierarchyList = ToolProductClient.GetParentHierarchyFlatList(nodeId, skipIfTheOnlyChild);
            // Reading index 3 needs at least four entries. For example, Count 4 reads the fourth
            // element, while Count 3 skips the whole unit-preference step.
            if (nodeIdHierarchyList.Count > 3)
            {
                var populateUnitPreference = ToolProductClient.FindTreeNode(new BrandedItem(nodeIdHierarchyList.ToArray()[3].Id, nodeId.Brand));
                if (populateUnitPreference != null)
                {
                    var session = ApplicationObjectsProvider.Instance.Get<ISession>();
                    Units currentUserPreference = Units.Nothing;

                    if (session != null)
                    {
                        var user = session.Info.User;

                        // Only the exact names "Inch" and "Metric" map to a unit. Any other name
                        // leaves Units.Nothing, and no update is made.
                        switch (populateUnitPreference.NodeName)
                        {
                            case "Inch":
                                currentUserPreference = Units.Imperial;
                                break;
                            case "Metric":
                                currentUserPreference = Units.Metric;
                                break;
                        }
                        // The preference object is built even when no unit matched. Its second
                        // unit is Units.Nothing, its brands are copied from the user's current
                        // preferences, and the three -1 values are passed as they stand.
                        var unitPreference = new UserPreferences(currentUserPreference, Units.Nothing, user.Preferences.Brands, -1d, -1d, -1L);
                        if (currentUserPreference != Units.Nothing)
                            session.UpdateUserPreferences(user, unitPreference);
                    }
                }
            }
            // The last entry of the flat list is the node tested for the stand-alone case, looked
            // up with the brand of the requested node.
            var lastNode = ToolProductClient.FindTreeNode(new BrandedItem(nodeIdHierarchyList.Last().Id, nodeId.Brand));
            // Only a node reported as terminal with an empty ParentNodes collection yields a
            // one-page list instead of the base history.
            if (lastNode != null && lastNode.IsTerminalNode && !lastNode.ParentNodes.Any())
            {
                string medium = null;
                string high = null;
                // Each drawing id is the first id listed under its image type. A missing map or a
                // missing key leaves the id null, and an empty id list also gives null through
                // FirstOrDefault.
                if (lastNode.ImageTypeToId != null && lastNode.ImageTypeToId.ContainsKey(NodeImageType.BaseDrawing))
                {
                    medium = lastNode.ImageTypeToId[NodeImageType.BaseDrawing].FirstOrDefault();
                }
                if (lastNode.ImageTypeToId != null && lastNode.ImageTypeToId.ContainsKey(NodeImageType.ComplexTerminalDrawingHighRes))
                {
                    high = lastNode.ImageTypeToId[NodeImageType.ComplexTerminalDrawingHighRes].FirstOrDefault();
                }

                // The leaf page gets an empty extended-info list and no assembly side, and it
                // carries the full image map next to the two extracted ids.
                var toolItemInfo = new TreeItemsLeafSourceInfo(lastNode.ID, nodeId.Brand, lastNode.NodeName, medium, high, new List<IToolItemInfoExtended>(), AssemblyToolItemSide.None, null, null, null, lastNode.ImageTypeToId, false, lastNode.NodeNameEnglish, lastNode.SecondaryNodeName);
                returnedList.Add(toolItemInfo);
            }
            else
            {
                // The base provider's result replaces the empty list created above, with every
                // original argument passed through unchanged.
                returnedList = base.PopulateHistoryForToolItem(nodeId, toolItem, skipIfTheOnlyChild, toolSourceInfoAdditionalInfo, getSecondaryRootNode);
            }
            return returnedList;
        }
    }
}
