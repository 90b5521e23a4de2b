namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// Success comes in three forms: added, updated and reactivated.
	/// </summary>
	public enum InventoryOperationResult
	{
		Undefined = 0,
		FailedToAddItem = 1,
		ItemAdded = 2,
		ItemUpdated = 3,
		ItemReactivated = 4,
	}
}
