/*
 * Plain pair with no data contract attributes: a prompt flag and a default country.
 */
using MiviNor.DataContractsInterface.User;

namespace MiviNor.DataContracts.McSubscription
{
    public class MCSubscriptionDefaultCountry
    {
        public bool PromptUserForCountry { get; set; }
        public ICountryInfo DefaultCountry { get; set; }
    }
}
