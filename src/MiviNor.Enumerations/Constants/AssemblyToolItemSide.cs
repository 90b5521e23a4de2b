/*
 * Defines the side of an assembly tool item, where many names are aliases that share one numeric
 * value, so any comparison treats them as the same member. Some members carry a
 * DescriptionAttribute that reflection-based code can read as a label, tying free-form members to
 * their plain counterparts. Every value is explicit, so existing numbers stay fixed when members
 * are added.
 */
using System.ComponentModel;

namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// Attention! Do not rename or remove any enums in this unless you understand where it is stored (ToolAssemblyItemSideEnum)
	/// </summary>
	public enum AssemblyToolItemSide
	{
        /// <summary>
        /// Unknown is -1 and is shared by None, ToolItemsSideInvalid, NotDefined and Invalid, so
        /// ToString on that value may print any of these names.
        /// </summary>
        Unknown = -1,
        Middle = 0,
        Insert = 1,
        /// <summary>
        /// Swap and FreeFormSwap both carry the description Edit, so a lookup by description cannot
        /// tell them apart.
        /// </summary>
        [Description("Edit")] Swap = 2,
        [Description("Edit")] FreeFormSwap = 3,
        [Description("Insert")] FreeFormInsert = 4,
        Workpiece = 5,
        Machine = 6,
        [Description("Machine")] FreeFormMachine = 7,
        [Description("Workpiece")] FreeFormWorkpiece = 8,
        /// <summary>
        /// Insertion, InsertSide and Insert are all 1, just as MachineSide, Ms and MsSide are 6 and
        /// WorkpieceSide and WpsSide are 5.
        /// </summary>
        Insertion = Insert,
        ToolSideAdapter = 9,
        MultiInSpindle = 10,
        Radial = 11,
        Spindle = 12,
        Flange = 13,
        Clamp = 14,
        Tool = 15,
        X = 16,
        Y = 17,
        AssemblySide = 18,
        None = Unknown,
        MachineSide = Machine,
        WorkpieceSide = Workpiece,
        InsertSide = Insert,
        Item5 = 19,
        Calibration = 20,
        ToolItemsSideInvalid = Unknown,
        Extremity = 21,
        ExternalExtremity = 22,
        NotDefined = Unknown,
        DrillTool_BottomRight = 23,
        Ms = Machine,
        Both = 24,
        MsSide = Machine,
        WpsSide = Workpiece,
        Invalid = Unknown,
        WorkpieceSideMachineNeighbor = 25,
        OtherModuleWorkpieceNeighbor = 26,
        MachineSideItem = 27,
        OtherModuleMachineNeighbor = 28,
    }
}
