/*
 * Tree node for tool item groups that adds a parent link and a list of children to the flat group
 * view model. Nodes built without a parent, including the data-less holder, count as roots.
 */
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Client.Infrastructure.View_Models.Items
{
    public class ToolItemHierarchicalGroupViewModel : ToolItemGroupViewModel
    {
        private List<ToolItemHierarchicalGroupViewModel> _childNodes = null;
        private readonly ToolItemHierarchicalGroupViewModel _parentNode;

        /// <summary>
        /// Created on first read and reused afterwards, so callers add children through this list.
        /// </summary>
        public List<ToolItemHierarchicalGroupViewModel> ChildNodes => _childNodes ?? (_childNodes = new List<ToolItemHierarchicalGroupViewModel>());
        public bool IsRootNode => _parentNode == null;
        /// <summary>
        /// Yields null when the source info does not implement the hierarchical interface, because
        /// it uses an as cast.
        /// </summary>
        public IHierarchicalTreeItemsNodeSourceInfo HierarchicalTreeItemsNodeSourceInfo => ToolsSourceInfo as IHierarchicalTreeItemsNodeSourceInfo;

        /// <summary>
        /// Holder of the root nodes; it has no data of its own.
        /// </summary>
        public ToolItemHierarchicalGroupViewModel(IContext context)
            : base(context)
        {
        }

        public ToolItemHierarchicalGroupViewModel(IContext context, IToolsSourceInfo toolsSourceInfo, bool showChildCount,
            IToolAssembly toolAssembly, bool isNewItem, System.Action<long, long> actionForParent = null, ToolItemHierarchicalGroupViewModel parent = null)
            : base(context, toolsSourceInfo, showChildCount, toolAssembly, isNewItem, actionForParent)
        {
            _parentNode = parent;
        }
    }
}
