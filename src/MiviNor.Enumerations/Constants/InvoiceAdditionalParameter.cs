/*
 * Lists extra invoice parameters, with Undefined as the zero default.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum InvoiceAdditionalParameter
	{
		Undefined = 0,
		Address = 1,
		VatNumber = 2,
	}
}
