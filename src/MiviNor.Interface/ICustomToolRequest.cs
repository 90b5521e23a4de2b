/*
 * Describes a custom tool request. The account, login, recipient, shipping, job, configuration
 * data and quantities are settable, while the tool type, configuration mode, brand and distributor
 * flag are read-only. CreateCustomToolRequest yields price and availability info, and
 * GetCustomToolWebUrl yields a URL string.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface.CustomSolution;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.User;
using MiviNor.Interface.Provider;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Interface
{
    public interface ICustomToolRequest
    {
        IJaldetiaCustomerAccountInfoExt CustomerAccountInfoExt { get; set; }

        string UserName { get; set; }

        string Password { get; set; }

        IRecipientInfo RecipientInfo { get; set; }
        IShippingAddress ShippingAddress { get; set; }
        UserCustomToolType ToolType { get; }

        UserCustomToolConfigMode CustomToolConfigMode { get; }

        ICustomSolutionDataProvider DataProvider { get; set; }

        IJob Job { get; set; }

        string ConfigurationData { get; set; }

        /// <summary>
        /// A list of ints, so one request can carry several quantities.
        /// </summary>
        List<int> Quantities { get; set; }

        Enumerations.Enum.Brand Brand { get; }

        bool IsForDistributorModel { get; }

        ICustomToolPriceAvailabilityInfo CreateCustomToolRequest();

        string GetCustomToolWebUrl();
    }
}
