/*
 * Produces the history pages for a tool item in the Talrodex product tree, following the same two
 * steps as the Quavarix provider. A hierarchy of more than three entries lets the fourth node's
 * name switch the session user's unit preference to Imperial or Metric. The last hierarchy node
 * then decides the result. A parentless terminal node is returned as a single leaf page, and
 * everything else comes from the base provider.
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
    /// Talrodex history, with the same unit-preference step and stand-alone terminal handling as the
    /// Quavarix provider.
    /// </summary>
    public class ToolItemsProviderTalrodex : ToolItemsProvider
    {
        public ToolItemsProviderTalrodex(IToolSelectionClient toolSelectionClient, IToolProductServiceClientWrapper toolProductClient, IApplicationSettings applicationSettings) : base(toolSelectionClient, toolProductClient, applicationSettings)
        {
        }

        /// <summary>
        /// The flag and the optional arguments are forwarded unchanged to the base implementation
        /// when the stand-alone case does not apply.
        /// </summary>
        public override IList<IHistoryPage> PopulateHistoryForToolItem(IBrandedNodeId nodeId, IToolItem toolItem, bool skipIfTheOnlyChild = true, IToolSourceInfoAdditionalInfo toolSourceInfoAdditionalInfo = null, bool getSecondaryRootNode = false)
        {
            IList<IHistoryPage> returnedList = new List<IHistoryPage>();
            var nodeIdHierarchyList = ToolProductClient.GetParentHierarchyFlatList(nodeId, skipIfTheOnlyChild);
            // The fourth hierarchy entry, at index 3, is only read when the list holds four or
            // more nodes. Shorter paths leave the user's preferences untouched.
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

                        // Any node name other than the two matched cases keeps Units.Nothing.
                        switch (populateUnitPreference.NodeName)
                        {
                            case "Inch":
                                currentUserPreference = Units.Imperial;
                                break;
                            case "Metric":
                                currentUserPreference = Units.Metric;
                                break;
                        }
                        // Existing brand choices are preserved by passing user.Preferences.Brands
                        // into the new preferences. The update below runs only for a recognised
                        // unit.
                        var unitPreference = new UserPreferences(currentUserPreference, Units.Nothing, user.Preferences.Brands, -1d, -1d, -1L);
                        if (currentUserPreference != Units.Nothing)
                            session.UpdateUserPreferences(user, unitPreference);
                    }
                }
            }
            // The node examined is the final element of the flat hierarchy list, resolved under
            // the requested brand.
            var lastNode = ToolProductClient.FindTreeNode(new BrandedItem(nodeIdHierarchyList.Last().Id, nodeId.Brand));
            // A node that is null, non-terminal, or has any parent falls through to the base
            // history.
            if (lastNode != null && lastNode.IsTerminalNode && !lastNode.ParentNodes.Any())
            {
                string medium = null;
                string high = null;
                // A missing image map, a missing key or an empty id list each leave the
                // corresponding drawing id null.
                if (lastNode.ImageTypeToId != null && lastNode.ImageTypeToId.ContainsKey(NodeImageType.BaseDrawing))
                {
                    medium = lastNode.ImageTypeToId[NodeImageType.BaseDrawing].FirstOrDefault();
                }
                if (lastNode.ImageTypeToId != null && lastNode.ImageTypeToId.ContainsKey(NodeImageType.ComplexTerminalDrawingHighRes))
                {
                    high = lastNode.ImageTypeToId[NodeImageType.ComplexTerminalDrawingHighRes].FirstOrDefault();
                }
                // The leaf page reuses the node's id, names and image map, and it has no extended
                // items or assembly side.
                var toolItemInfo = new TreeItemsLeafSourceInfo(lastNode.ID, nodeId.Brand, lastNode.NodeName, medium, high, new List<IToolItemInfoExtended>(), AssemblyToolItemSide.None, null, null, null, lastNode.ImageTypeToId, false, lastNode.NodeNameEnglish, lastNode.SecondaryNodeName);
                returnedList.Add(toolItemInfo);
            }

            else
            {
                // The base result is returned in place of the locally created list.
                returnedList = base.PopulateHistoryForToolItem(nodeId, toolItem, skipIfTheOnlyChild, toolSourceInfoAdditionalInfo, getSecondaryRootNode);
            }
            return returnedList;
        }
    }
}
