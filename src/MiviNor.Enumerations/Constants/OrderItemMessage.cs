/*
 * Lists order item messages; ItemObsolete is zero, and Obsolete (7) is a separate value.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum OrderItemMessage
	{
		ItemObsolete = 0,
		ItemUnavailable = 1,
		ItemUnknown = 2,
		ItemRemoved = 3,
		AssemblyRemoved = 4,
		JobRemoved = 5,
		NotCurrentUsers = 6,
		Obsolete = 7,
		ToolItemUnavailable = 8,
		ItemUnknownInCatalog = 9,
	}
}
