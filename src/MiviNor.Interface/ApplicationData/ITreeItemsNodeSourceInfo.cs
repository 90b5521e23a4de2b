using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface.ApplicationData
{
    /// <summary>
    /// Interface that represents the node source info node in the tree(s).
    /// </summary>
    public interface ITreeItemsNodeSourceInfo : IToolsSourceInfo
    {
        /// <summary>
        /// The number of child nodes / items a specific node in the tree has.
        /// </summary>
        long NodeChildrenCount { get; }

        /// <summary>
        /// Which side of the assembly the node's items belong to.
        /// </summary>
        AssemblyToolItemSide ToolItemSide { get; }
    }
}
