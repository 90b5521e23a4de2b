/*
 * Lists customer search fields, numbered explicitly from Country at 1 to ZipCode at 10.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum CustomerSearchFieldName
	{
		Undefined = 0,
		Country = 1,
		State = 2,
		CustomerGroup = 3,
		CustomerClass = 4,
		SalesOffice = 5,
		SalesOrg = 6,
		CustomerNo = 7,
		CustomerName = 8,
		City = 9,
		ZipCode = 10,
	}
}
