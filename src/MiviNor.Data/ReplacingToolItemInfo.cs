/*
 * Adds a replacement-compatibility value to the base tool item info, built either from an extended
 * info object or from raw ids, side, port number, image and name.
 */
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using System;

namespace MiviNor.Data
{
    public class ReplacingToolItemInfo : ToolItemInfo
    {        
        /// <summary>
        /// Set only in the constructors, and None unless a compatibility is passed.
        /// </summary>
        public ToolReplaceCompatibility ToolCompatibility { get; private set; }

        /// <summary>
        /// 适用于刀块之间替换指示
        /// </summary>
        public ReplacingToolItemInfo(IToolItemInfoExtended infoExtended, ToolReplaceCompatibility compatibility = ToolReplaceCompatibility.None)
            : base(infoExtended)
        {
            ToolCompatibility = compatibility;
        }

        /// <summary>
        /// Passes null for the other text fields, a fixed 1, and DateTime.Now twice, so both
        /// timestamps are taken at construction.
        /// </summary>
        public ReplacingToolItemInfo(
            long objectId, long parentNodeId,
            AssemblyToolItemSide side,
            string imageName, string name, short msPortNumber = 0,
            ToolReplaceCompatibility compatibility = ToolReplaceCompatibility.None) :
            base(objectId, parentNodeId, null, name, imageName, null,
                  side, 1, DateTime.Now, DateTime.Now, null, null,
                  0, msPortNumber)
        {
            ToolCompatibility = compatibility;
        }
    }
}
