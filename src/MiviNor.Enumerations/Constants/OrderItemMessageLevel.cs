/*
 * Lists the level an order item message applies to, with Item at zero.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum OrderItemMessageLevel
	{
		Item = 0,
		ItemParent = 1,
		ItemGrandparent = 2,
		Assembly = 3,
		FreeformAssembly = 4,
	}
}
