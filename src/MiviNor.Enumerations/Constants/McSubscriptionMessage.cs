/*
 * Lists subscription messages, with Undefined at zero and five VatCheck values from 1 to 5.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum McSubscriptionMessage
    {
        Undefined = 0,
        VatCheckTraderNameInvalid = 1,
        VatCheckCompanyTypeInvalid = 2,
        VatCheckStreetNameInvalid = 3,
        VatCheckPostalCodeInvalid = 4,
        VatCheckCityNameInvalid = 5,
    }
}
