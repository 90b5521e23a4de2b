/*
 * Lists checkout methods; None aliases Undefined at 0, so the two compare equal.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum CheckoutMethod
	{
		Undefined = 0,
		PlaceOrder = 1,
		PlaceQuote = 2,
		SendShoppingCart = 3,
		Pelrito = 4,
		SelfPickup = 5,
		ShipProducts = 6,
		Customer = 7,
		None = Undefined,
		SubmitOrder = 8,
		RequestQuote = 9,
	}
}
