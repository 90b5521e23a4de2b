/*
 * Lists inventory item operations, add or update, after Undefined at zero.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum InventoryItemOperation
	{
		Undefined = 0,
		Add = 1,
		Update = 2,
	}
}
