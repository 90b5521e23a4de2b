/*
 * Custom-solution service that creates a custom tool request, requests its quote by order id, and
 * maps feature parameters to variation configuration parameters.
 */
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.CustomSolution;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Interface.Export;
using System.Collections.Generic;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface.Provider
{
    // Workflows related to Custom Solutions.
    public interface ICustomSolutionDataProvider : IDataServiceProvider
    {
        /// <summary>
        /// logRequest is passed as a separate flag, and the result is price and availability info
        /// for the custom tool.
        /// </summary>
        ICustomToolPriceAvailabilityInfo CreateCustomToolRequest(ICatalogCustomToolRequest customToolRequestInfo, bool logRequest);
        IECommerceServiceResult RequestCustomToolQuote(ICredentialsBase credentialsBase, long orderId, string emailAddress, bool isDistributorModel);
        /// <summary>
        /// Takes the feature's parameter values as a string map plus Units, and returns string
        /// pairs.
        /// </summary>
        IList<IStringPair> ListFeatureToVariationConfigParameterMapping(int featureId,
            Dictionary<string, string> featureParameterToValue, Units units);
    }
}
