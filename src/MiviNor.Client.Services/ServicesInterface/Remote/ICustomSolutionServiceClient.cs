/*
 * Declares calls for custom tool requests, custom tool quotes and mapping feature parameters to
 * variation config parameters. The two calls that return results through a callback accept an
 * optional one; the mapping call has none.
 */
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.CustomSolution;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using System.Collections.Generic;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface ICustomSolutionServiceClient : IServiceClient
    {
        ICustomToolPriceAvailabilityInfo CreateCustomToolRequest(IApplicationSettings applicationSettings, ICatalogCustomToolRequest customToolRequestInfo, bool logRequest, OnResult<ICustomToolPriceAvailabilityInfo> cb = null);
        /// <summary>
        /// Takes feature parameter values as a name-to-value dictionary. stylecode defaults to null
        /// and algorithmId to 0, and the call has no callback.
        /// </summary>
        IList<IStringPair> ListFeatureToVariationConfigParameterMapping(int featureId, Dictionary<string, string> featureParameterToValue, IApplicationSettings applicationSettings, Units units, string stylecode = null, int algorithmId = 0);
        /// <summary>
        /// Needs credentials, an order id and an email address; isDistributorModel is a required
        /// flag.
        /// </summary>
        IECommerceServiceResult RequestCustomToolQuote(IApplicationSettings applicationSettings, ICredentialsBase credentialsBase, long orderId, string emailAddress, bool isDistributorModel, OnResult<IECommerceServiceResult> cb = null);
    }
}
