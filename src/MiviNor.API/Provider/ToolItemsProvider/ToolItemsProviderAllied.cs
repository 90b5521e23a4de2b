using MiviNor.Client.Serializable.Api;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.ClientRemote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Interface;
using MiviNor.Interface.ProductTree;
using System.Collections.Generic;

namespace MiviNor.API.Provider.ToolItemsProvider
{
    /// <summary>
    /// Tool items provider that detects whether a node lies under the brand's secondary root node.
    /// </summary>
    public class ToolItemsProviderAllied : ToolItemsProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolItemsProviderAllied"/> class.
        /// </summary>
        /// <param name="toolSelectionClient">The tool selection client.</param>
        /// <param name="toolProductClient">The tool product client.</param>
        /// <param name="applicationSettings">The application settings.</param>
        public ToolItemsProviderAllied(IToolSelectionClient toolSelectionClient, IToolProductServiceClientWrapper toolProductClient, IApplicationSettings applicationSettings) : base(toolSelectionClient, toolProductClient, applicationSettings)
        {
        }

        /// <summary>
        /// Populates the history for tool item.
        /// </summary>
        /// <param name="nodeId">The node identifier.</param>
        /// <param name="toolItem">The tool item.</param>
        /// <param name="skipIfTheOnlyChild">if set to <c>true</c> [skip if the only child].</param>
        /// <param name="toolSourceInfoAdditionalInfo"></param>
        /// <param name="getSecondaryRootNode"></param>
        /// <returns></returns>
        public override IList<IHistoryPage> PopulateHistoryForToolItem(IBrandedNodeId nodeId, IToolItem toolItem, bool skipIfTheOnlyChild = true, IToolSourceInfoAdditionalInfo toolSourceInfoAdditionalInfo = null,bool getSecondaryRootNode =false)
        {            
            // Finds the root of the tree the node belongs to so its root can be compared with the
            // brand's secondary root.
            var node = ToolProductClient.GetRootNodeOfNodeId(nodeId.Brand, nodeId.Id);
            // The caller's getSecondaryRootNode argument is ignored and replaced by this computed
            // value.
            var getSecondaryRoot = false;
            // With no root node found the flag stays false and the base history is built as for a
            // primary tree.
            if (node != null)
            {
                // True only when the node's root is exactly the brand's secondary root node.
                getSecondaryRoot = ToolProductClient.GetSecondaryRootNodeId(nodeId.Brand) == node.ID;
            }
            return base.PopulateHistoryForToolItem(nodeId, toolItem, skipIfTheOnlyChild,toolSourceInfoAdditionalInfo, getSecondaryRoot);            
        }
    }
}
