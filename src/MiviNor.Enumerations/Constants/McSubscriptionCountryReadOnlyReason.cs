/*
 * Lists reasons a subscription country is read-only, after Undefined at zero.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum McSubscriptionCountryReadOnlyReason
	{
		Undefined = 0,
		SubscriptionProvider = 1,
		CountrySpecificPaymentType = 2,
	}
}
