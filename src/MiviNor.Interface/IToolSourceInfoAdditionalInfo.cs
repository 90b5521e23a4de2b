/*
 * Gives the root node name and assembly side for a tool source.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface
{
    public interface IToolSourceInfoAdditionalInfo
    {
        string RootNodeName { get; }
        AssemblyToolItemSide ToolItemSide { get; }
    }
}
