namespace MiviNor.API.Provider
{
    using System.Collections.Generic;
    using MiviNor.Client.ServicesInterface.Remote;
    using MiviNor.Client.ServicesInterface.Settings;
    using MiviNor.Common.Core;
    using MiviNor.DataContractsInterface;
    using MiviNor.DataContractsInterface.CustomSolution;
    using MiviNor.DataContractsInterface.eCommerce;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Interface;
    using MiviNor.Interface.Provider;

    /// <summary>
    /// Provides the data for custom solutions for the current user.
    /// </summary>
    public class CustomSolutionDataProvider : ICustomSolutionDataProvider
    {
        /// <summary>
        /// The application settings for making service calls.
        /// </summary>
        private readonly IApplicationSettings _applicationSettings;

        /// <summary>
        /// private member for the custom solution service client.
        /// </summary>
        private readonly ICustomSolutionServiceClient _customSolutionServiceClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomSolutionDataProvider" /> class.
        /// </summary>
        /// <param name="applicationSettings">The application settings for making service calls.</param>
        /// <param name="customSolutionServiceClient">The custom solution service client.</param>
        public CustomSolutionDataProvider(IApplicationSettings applicationSettings, ICustomSolutionServiceClient customSolutionServiceClient)
        {
            // Both dependencies are stored as given; every method forwards them to the custom
            // solution service client.
            _applicationSettings = applicationSettings;
            _customSolutionServiceClient = customSolutionServiceClient;
        }

        /// <summary>
        /// Gets the entitlements based on the catalog info and sends the information to the tool time calculation and returns the intended feature.
        /// </summary>
        /// <param name="customToolRequestInfo">Custom Tool request object with info collected from UI.</param>
        /// <param name="logRequest">if set to <c>true</c> [log request].</param>
        /// <returns>
        /// Custom Tool price availability information.
        /// </returns>
        public ICustomToolPriceAvailabilityInfo CreateCustomToolRequest(ICatalogCustomToolRequest customToolRequestInfo, bool logRequest)
        {
            // The request is forwarded unchanged, and logRequest only controls whether the service
            // logs it.
            return _customSolutionServiceClient.CreateCustomToolRequest(_applicationSettings, customToolRequestInfo, logRequest);
        }

        /// <summary>
        /// Requests from service client the current weight, cost, and the price grade of the Custom tool.
        /// </summary>
        /// <param name="credentialsBase">The credentials base object.</param>
        /// <param name="orderId">The Current Prospective Order Id.</param>
        /// <param name="emailAddress">The email address.</param>
        /// <param name="isDistributorModel">flag to indicate if is distributor model.</param>
        /// <returns>IECommerceServiceResult object containing the Buy and Sell prices of custom tool.</returns>
        public IECommerceServiceResult RequestCustomToolQuote(ICredentialsBase credentialsBase, long orderId, string emailAddress, bool isDistributorModel)
        {
            // The caller supplies the credentials and the order id; this provider only adds the
            // application settings.
            return _customSolutionServiceClient.RequestCustomToolQuote(_applicationSettings, credentialsBase, orderId, emailAddress, isDistributorModel);
        }

        /// <summary>
        /// Sends the request to the Custom Solution service to find the configuration parameter values for that particular feature than the pass in units.
        /// </summary>
        /// <param name="featureId">The feature id.</param>
        /// <param name="featureParameterToValue">Dictionary of feature parameter vs value as a string.</param>
        /// <param name="units">the units of the calculated parameters.</param>
        /// <returns>
        /// Dictionary (as IList of IStringPair) of recommended parameter names and values that would be used to generate a custom tool geometry.
        /// </returns>
        public IList<IStringPair> ListFeatureToVariationConfigParameterMapping(int featureId, Dictionary<string, string> featureParameterToValue, Units units)
        {
            // The trailing null and 0 are fixed arguments of the client call and cannot be set by
            // callers of this method.
            return _customSolutionServiceClient.ListFeatureToVariationConfigParameterMapping(featureId, featureParameterToValue, _applicationSettings, units, null, 0);
        }
    }
}
