/*
 * Remembers, for each parent node id, which child node id was selected last under it, so the
 * entries form parent-to-child chains. SetLastSelectedNode records a selection. If that parent
 * already had a selection, the chain below the old child is dropped first, so deeper choices made
 * under it are forgotten. ClearLastNavigationHistory empties every entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Generic
{
    public abstract class SelectableNodesViewModel : ActivityViewModel
    {
        #region Fields

        protected readonly Dictionary<long, long> ParentToSelectedNodeDictionary;

        #endregion

        #region Public Properties

        public Dictionary<long, long> ParentToSelectedNodeDictionary_
        {
            get => ParentToSelectedNodeDictionary;
        }

        #endregion

        #region Constructors
        protected SelectableNodesViewModel(IContext context) : base(context)
        {
            ParentToSelectedNodeDictionary = new Dictionary<long, long>();
        }

        #endregion

        /***************************************************************************/

        #region Public Methods

        public void SetLastSelectedNode(long parentNodeId, long nodeIdToBeSet)
        {
            try
            {
                if (ParentToSelectedNodeDictionary.ContainsKey(parentNodeId) == false)
                {
                    ParentToSelectedNodeDictionary.Add(parentNodeId, nodeIdToBeSet);
                }
                else
                {
                    // Example: with {1→2, 2→3}, calling SetLastSelectedNode(1, 5) removes 1→2 and
                    // then 2→3. The next line then puts back 1→5, leaving only {1→5}.
                    RemoveNavigationRelationship(parentNodeId);

                    // The parent's own key was removed just above, so this indexer assignment adds
                    // the entry again rather than overwriting it.
                    ParentToSelectedNodeDictionary[parentNodeId] = nodeIdToBeSet;
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        public void ClearLastNavigationHistory()
        {
            if (ParentToSelectedNodeDictionary != null && ParentToSelectedNodeDictionary.Any())
            {
                ParentToSelectedNodeDictionary.Clear();
            }
        }

        #endregion

        /***************************************************************************/

        #region Private Methods

        private void RemoveNavigationRelationship(long key)
        {
            if (ParentToSelectedNodeDictionary.ContainsKey(key))
            {
                var val = ParentToSelectedNodeDictionary[key];
                ParentToSelectedNodeDictionary.Remove(key);
                // The key is removed before the recursive call, so the walk stops even if a chain
                // loops back to a node it has already visited.
                RemoveNavigationRelationship(val);
            }
        }

        #endregion
    }
}
