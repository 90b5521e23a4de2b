/*
 * Describes where a tool item connects within an assembly: the assembly, the item it starts from,
 * the side, an optional port and the target item group. Three read-only flags are computed from
 * the side.
 */
using System.Runtime.Serialization;
using MiviNor.Enumerations.Constants;
using MiviNor.Common.Core;
using knEnum = MiviNor.Enumerations;

namespace MiviNor.DataContracts
{
    
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class AssemblyConnectionContext
    {
        [DataMember]
        public long AssemblyId { get; set; }

        [DataMember]
        public long FromToolItemId { get; set; }

        [DataMember]
        public AssemblyToolItemSide AssemblyToolItemSide { get; set; }

        [DataMember]
        public short? MsPort { get; set; }

        [DataMember]
        public knEnum.Pub.AssemblyItemGroup ToAssemblyItemGroup { get; set; }

        /// <summary>
        /// These computed properties carry no DataMember, so they are never sent. The receiver
        /// works them out again from the deserialized AssemblyToolItemSide.
        /// </summary>
        public bool MachineSide
        {
            get { return AssemblyToolItemSide.IsMachineSide();}
        }

        public bool IsInsertion
        {
            get { return AssemblyToolItemSide == AssemblyToolItemSide.Insertion; }
        }

        public bool IsMiddleReplacement
        {
            // Returns true for two sides, ToolSideAdapter and Middle, and false for every other
            // side.
            get { return AssemblyToolItemSide == AssemblyToolItemSide.ToolSideAdapter || AssemblyToolItemSide == AssemblyToolItemSide.Middle; }
        }

    }
}
