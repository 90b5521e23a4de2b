/*
 * Lists inventory operation results; None aliases Undefined at 0, while Failed (9) and
 * FailedToAddItem (1) differ.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum InventoryOperationResult
	{
		Undefined = 0,
		FailedToAddItem = 1,
		ItemAdded = 2,
		ItemUpdated = 3,
		ItemReactivated = 4,
		Success = 5,
		NotCurrentUserInventoryItem = 6,
		ToolAlreadyExistInInventory = 7,
		ToolNotExistInInventory = 8,
		Failed = 9,
		None = Undefined,
	}
}
