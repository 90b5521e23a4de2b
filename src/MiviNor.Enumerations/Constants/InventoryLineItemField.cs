/*
 * Lists inventory line item fields; Manufacturer is zero and so is the default.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum InventoryLineItemField
	{
		Manufacturer = 0,
		ManufacturerPartNumber = 1,
		Quantity = 2,
	}
}
