/*
 * Lists item kinds; Normal is zero, so unset fields read as Normal, and None is 4. MachineSide and
 * RelatedMachineSide are distinct values.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum ItemType
	{
		Normal = 0,
		RelatedWorkpieceSide = 1,
		RelatedMachineSide = 2,
		RelatedInsertAbove = 3,
		None = 4,
		MachineSide = 5,
		WorkpieceSide = 6,
		ManufacturerTool = 7,
		MachineConnectableTool = 8,
		WorkpieceConnectableTool = 9,
		Other = 10,
		Terminal = 11,
		ModuleTerminal = 12,
		Module = 13,
	}
}
