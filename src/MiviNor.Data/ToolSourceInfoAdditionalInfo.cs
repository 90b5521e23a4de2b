/*
 * Immutable pair of a root node name and an assembly tool item side, both set once in the
 * constructor.
 */
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class ToolSourceInfoAdditionalInfo : IToolSourceInfoAdditionalInfo
    {
        public string RootNodeName { get; }
        public AssemblyToolItemSide ToolItemSide { get; }

        public ToolSourceInfoAdditionalInfo(string rootNodeName, AssemblyToolItemSide toolItemSide)
        {
            RootNodeName = rootNodeName;
            ToolItemSide = toolItemSide;
        }
    }
}
