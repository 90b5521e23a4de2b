namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// Zero is reserved so an unset checkout method stays distinguishable.
	/// </summary>
	public enum CheckoutMethod
	{
		Undefined = 0,
		PlaceOrder = 1,
		PlaceQuote = 2,
		SendShoppingCart = 3,
	}
}
