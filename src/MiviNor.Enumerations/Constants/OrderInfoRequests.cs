/*
 * Lists order info request kinds; UpdatePricing is zero and so is the default.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum OrderInfoRequests
    {
        UpdatePricing = 0,
        Pricing = 1,
        RESPONSE_PRICEANDAVAILABILITY = 2,
    }
}
