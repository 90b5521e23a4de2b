/*
 * Builds the breadcrumb navigation bar for a product tree node and works out which ancestors are
 * shown, collapsing ancestors that have at most one child with products. GetNavigationModel walks
 * upward from the node through GetNodeToDisplayAtCurrentPositionForNavigation and
 * GetParentNodeForNavigation, which call each other. Both rely on ShouldSkipNode, which reads
 * cached child counts for the shared query context and the current brand. Clicking a breadcrumb
 * asks the workflow aggregator to show that tree node, and the leading Search Tools item shows the
 * tree root page. A separate pair of back-button helpers climbs the same way but stops only at a
 * parent named Root Node.
 */
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.Serializable.Types;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.Common.DrateDex;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using System;

namespace MiviNor.CommonMobile.Presenters.TreeView
{
    public class NavigationBarModelProducer
    {
        protected readonly IWorkflowAggregator _workflowAggregator;
        private readonly QueryContext _queryContext;
        
        public NavigationBarModelProducer(IWorkflowAggregator workflowAggregator, QueryContext queryContext)
        {
            _workflowAggregator = workflowAggregator;
            _queryContext = queryContext;
        }

        /// <summary>
        /// Terminal nodes get a no-op action; any other node gets an action that reopens the tree
        /// at that node's ID.
        /// </summary>
        private Action GetCurrentAction(ClientToolProductTreeNode node)
        {
            if (node.IsTerminalNode)
            {
                return () => {};
            }
            else
            {
                return () => _workflowAggregator.ShowTree(node.ID);
            }
        }

        /// <summary>
        /// Returns true when at most one child has products, so the node can be collapsed into its
        /// path. A child counts when its cached count is positive or when no cached count exists,
        /// so a missing cache entry is treated as populated and logged. The loop stops once a
        /// second counted child is seen. Example: child counts 0, 3, 0 give one counted child, so
        /// the node is skipped; counts 0, 3, 5 stop at the third child and the node is kept.
        /// </summary>
        private bool ShouldSkipNode(ClientToolProductTreeNode node)
        {
            var childrenWithProducts = 0;
            foreach (var childNode in node.ChildNodes)
            {
                // The cache key uses the shared query context, the aggregator's current brand and
                // US units, with its other parts null.
                var cacheId = new ClientCacheID(
                    null, 
                    _queryContext,
                    _workflowAggregator.CurrentBrand, 
                    null, 
                    Units.US);
                long count;
                var found = childNode.TryGetChildCount(cacheId, out count);
                if (!found)
                {
                    Logger.Log.Error(string.Format("Cached node count not found for node {0}", node.ID));
                }
                if (count > 0 || !found)
                {
                    childrenWithProducts++;
                    if (childrenWithProducts > 1)
                    {
                        break;
                    }
                }
            }
            if (childrenWithProducts > 1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// A node is treated as a root when its name matches either of the two literals; the
        /// breadcrumb walk stops at such nodes.
        /// </summary>
        private static bool IsRootNode(ClientToolProductTreeNode node)
        {
            return node.NodeName == "Root Node" || node.NodeName == "Ixrivik";
        }

        /// <summary>
        /// Only the first entry of ParentNodes is ever considered. With forBackButton the parent
        /// only has to differ from the name Root Node, so a parent matching the other root literal
        /// still counts as available; otherwise either root literal makes the parent unavailable.
        /// </summary>
        private static bool IsParentAvailable(ClientToolProductTreeNode node, bool forBackButton = false)
        {
            if (forBackButton)
            {
                return node.ParentNodes != null && node.ParentNodes.Count > 0
                    && node.ParentNodes[0] != null && node.ParentNodes[0].NodeName != "Root Node";
            }
            else
            {
                return node.ParentNodes != null && node.ParentNodes.Count > 0
                    && node.ParentNodes[0] != null && !IsRootNode(node.ParentNodes[0]);
            }
        }

        //This function is used when back button is clicked and it checks for the root node first and then checks whether that node has only one node with children and then skips it
        private ClientToolProductTreeNode GetParentNodeForBackButtonRecursive(ClientToolProductTreeNode node)
        {
            // Climbs while the node has an available parent and at most one populated child. It
            // returns the first node that has several populated children, or whose parent is
            // missing or named Root Node.
            if (IsParentAvailable(node, forBackButton: true))
            {
                if (ShouldSkipNode(node))
                {
                    return GetParentNodeForBackButtonRecursive(node.ParentNodes[0]);
                }
                else
                {
                    return node;
                }
            }
            else
            {
                return node;
            }
        }

        //This function is used when back button is clicked and it checks for the root node first and then calls GetParentNodeForBackButtonRecursive
        private ClientToolProductTreeNode GetParentNodeForBackButton(ClientToolProductTreeNode node)
        {
            // Starts from the first parent, so the result is never the node itself; null means
            // there is no parent above it to go back to.
            if (!IsParentAvailable(node, forBackButton: true))
            {
                return null;
            }

            return GetParentNodeForBackButtonRecursive(node.ParentNodes[0]);
        }
        
        //This function is used when skipping the original parent nodes and gets the node which only needs to be displayed in the application
        private ClientToolProductTreeNode GetParentNodeForNavigation(ClientToolProductTreeNode node, bool forBackButton = false)
        {
            // Null when the node has no usable parent, which ends the loop in GetNavigationModel.
            if (IsParentAvailable(node, forBackButton))
            {
                var parentNode = node.ParentNodes[0];
                return GetNodeToDisplayAtCurrentPositionForNavigation(parentNode, forBackButton);
            }
            return null;
        }
        
        //This function is used to checks whether the parent node needs to be skipped or not and the views should continue with the current node as part of navigation
        private ClientToolProductTreeNode GetNodeToDisplayAtCurrentPositionForNavigation(ClientToolProductTreeNode node, bool forBackButton = false)
        {
            // Steps up while the parent has at most one populated child, so a chain of
            // single-child levels shows as its topmost member. Example: for the path Root, A, B,
            // C, where A and B each have one populated child, C's parent B is skipped, so B is
            // checked next. B's parent A is skipped too, and A is returned because its parent is a
            // root.
            if (IsParentAvailable(node, forBackButton))
            {
                var parentNode = node.ParentNodes[0];
                if (ShouldSkipNode(parentNode))
                {
                    return GetParentNodeForNavigation(node, forBackButton);
                }
                else
                {
                    return node;
                }
            }
            return node;
        }

        private void GoBack(ClientToolProductTreeNode node)
        {
            _workflowAggregator.ShowTree(node.ID);
        }

        /// <summary>
        /// Names longer than 30 characters become their first 10 characters followed by a space and
        /// four dots. A name of exactly 30 characters is kept whole, and null becomes an empty
        /// string.
        /// </summary>
        public static string CutNavigationName(string text)
        {
            if (text == null)
            {
                return "";
            }

            return text.Length > 30 ? text.Substring(0, 10) + " ...." : text;
        }

        /// <summary>
        /// Returns breadcrumb items ordered from the top of the path down to the current position,
        /// with at most four tree nodes. The bar's own action comes from the original node, taken
        /// before any collapsing.
        /// </summary>
        public virtual NavigationBarModel GetNavigationModel(ClientToolProductTreeNode node, bool skipLast)
        {
            var initNode = node;
            var result = new NavigationBarModel(GetCurrentAction(initNode));

            node = GetNodeToDisplayAtCurrentPositionForNavigation(node);
            var lastItem = true;
            // Limits the breadcrumb to four tree levels; any budget left afterwards makes room for
            // the Search Tools item.
            var navigationSteps = 4;
            while (node != null && navigationSteps > 0 && !IsRootNode(node))
            {
                // Copied into a local on each pass so every click lambda captures its own ID
                // rather than the node variable, which keeps changing as the loop climbs.
                var treeId = node.ID;
                var displayString = CutNavigationName(node.NodeName);

                navigationSteps--;

                // Inserted at the front because the walk goes upward; only the first item added,
                // the current position, has no click action.
                result.Items.Insert(0, new TreeNavigationBarItem()
                {
                    Text = displayString,
                    FullText = node.NodeName,
                    TreeId = treeId,
                    OnClick = lastItem ? (Action)null : () => _workflowAggregator.ShowTree(treeId)
                });
                node = GetParentNodeForNavigation(node);
                lastItem = false;
            }
            // Reached only when fewer than four levels were added. For example, a two-level path
            // gives two node items with Search Tools in front, while a five-level path fills all
            // four slots and gets no Search Tools item. Search Tools is clickable unless it is the
            // only item.
            if (navigationSteps > 0)
            {
                result.Items.Insert(0, new TreeNavigationBarItem()
                {
                    Text = "Search Tools",
                    FullText = "Search Tools",
                    OnClick = lastItem ? (Action)null : () => (_workflowAggregator).ShowTreeRootPage(),
                    ShouldBeSelected = true
                });
            }
            return result;
        }
    }
}
