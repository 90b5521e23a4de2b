using System.Collections.Generic;
using System.Text;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.Services.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex;
using MiviNor.Common.RuleEngineCommonInfrastructure;
using MiviNor.DataContracts;
using MiviNor.DataContracts.CustomSolution;
using MiviNor.DataContracts.eCommerce;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.CustomSolution;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Client.Services.Remote
{
	/// <summary>
	/// Client for "/CustomSolution.svc". The POST calls send whole request contexts, while the
	/// lookups send query strings.
	/// </summary>
	public class CustomSolutionServiceClient : ServiceClient, ICustomSolutionServiceClient
	{
		/// <summary>
		/// This copies the static flag once, when the client is built. Changing
		/// IsCustomToolECommerceTestMode later does not affect clients that already exist.
		/// </summary>
		private bool _isECommerceTestMode;
		public static bool IsCustomToolECommerceTestMode { get; set; }
	    /// <summary>
	    /// 300000 ms is 5 minutes. Only the quote request uses this timeout.
	    /// </summary>
	    const int _maxTimeoutMillis = 300000; //5 minutes in millisecond

		public CustomSolutionServiceClient(IMiviNorClient miviNorClient) : base(miviNorClient, "/CustomSolution.svc")
		{
			_isECommerceTestMode = IsCustomToolECommerceTestMode;
		}

		/// <summary> 
		/// Creates custom tool request.
		/// </summary>
		/// <param name="applicationSettings">auth headers and Application settings.</param>
		/// <param name="customToolRequestInfo">Custom tool request info.</param>
		/// <param name="logRequest">Log request locally or in db.</param>
		/// <param name="cb">Call back routine for async operation.</param>
		public ICustomToolPriceAvailabilityInfo CreateCustomToolRequest(IApplicationSettings applicationSettings, ICatalogCustomToolRequest customToolRequestInfo, bool logRequest,
															OnResult<ICustomToolPriceAvailabilityInfo> cb = null)
		{
			// The credentials come from the request info, not from the application settings.
			ICredentialsBase credential = new CredentialsBase()
												{
													UserName = customToolRequestInfo.UserName,
													Password = customToolRequestInfo.Password
												};
				
			// The query context travels inside the POST body as QueryContextFields, so the query
			// string argument below is null.
			QueryContextFields qryCtx = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext));

			// Job, Job.Info and ConfigurationData are read without a null check, so the request
			// info must carry all three. The recipient and shipping address may be null and are
			// sent as null.
			CustomToolRequestContext newRequest = new CustomToolRequestContext()
													{
														CredentialsBase = credential.CopyPropertiesTo<ICredentialsBase, CredentialsBase>(new CredentialsBase()),
														QueryContextFields = qryCtx,
														JobId = customToolRequestInfo.Job.Info.Id,
														ConfigurationData = customToolRequestInfo.ConfigurationData.GZip(Encoding.Unicode),
														CustomToolReferencedObjectId = customToolRequestInfo.BaseToolObjectId,
														NodeId = customToolRequestInfo.LeafParentNodeId,
														CustomToolType = customToolRequestInfo.ToolType,
														Quantities = customToolRequestInfo.Quantities,
														ByPassPriceAndAvailabilityInfo = customToolRequestInfo.IsForDistributorModel,
														SoldTo =  customToolRequestInfo.RecipientInfo != null ? 
															customToolRequestInfo.RecipientInfo.CopyPropertiesTo<IRecipientInfo, RecipientInfo>(new RecipientInfo()) : null,
														ShipTo = customToolRequestInfo.ShippingAddress != null ?
															customToolRequestInfo.ShippingAddress.CopyPropertiesTo<IShippingAddress, ShippingAddress>(new ShippingAddress()) : null,
														IsEcommerceTestMode = _isECommerceTestMode,
														CustomToolConfigurateMode = customToolRequestInfo.CustomToolConfigMode,
														LogRequest = logRequest
													};
			// The create call waits 2 minutes (120000 ms), which is shorter than the 5 minute
			// limit for the quote call.
			int? timeOut = 120000; // 2 minutes

			return WebAccessor.Post<CustomToolRequestContext, ICustomToolPriceAvailabilityInfo>(ServiceName, "CreateCustomToolRequest", null, newRequest, cb, timeOut);
		}

		///<summary>
		/// Request Custom Tool Quote
		///</summary>
		/// <param name="applicationSettings">Application settings.</param>
		/// <param name="credentialsBase">User Credentials</param>
		/// <param name="orderId">EE order Id.</param>
		///  <param name="cb">Call back routine for async operation.</param>
		/// <param name="emailAddress">Confirmation Email Address</param>
		/// <param name="isDistributorModel">distributor model flag</param>
		public IECommerceServiceResult RequestCustomToolQuote(IApplicationSettings applicationSettings,
			ICredentialsBase credentialsBase, long orderId, string emailAddress, bool isDistributorModel, OnResult<IECommerceServiceResult> cb = null)
		{
			// As in CreateCustomToolRequest, the context goes in the body rather than in the query
			// string.
			var qryCtx = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext));

			// Null credentials are allowed here and are sent as null. The distributor model flag
			// is sent as UseAlternateCredentials.
			var request = new RequestCustomToolQuoteContext()
			{
				CredentialsBase = credentialsBase != null ?
								  credentialsBase.CopyPropertiesTo<ICredentialsBase, CredentialsBase>(new CredentialsBase())
								: null,
				QueryContextFields = qryCtx,
				OrderId = orderId,
				IsEcommerceTestMode = _isECommerceTestMode,
				ConfirmationEmailAddr = emailAddress,
				UseAlternateCredentials = isDistributorModel
			};

			return WebAccessor.Post<RequestCustomToolQuoteContext, IECommerceServiceResult>(ServiceName,
				"RequestCustomToolQuote", null, request, cb, _maxTimeoutMillis);
		}

		/// <summary>Gets a list of variation config parameters for a specific feature.</summary>
		/// <param name="featureId">The feature identifier.</param>
		/// <param name="applicationSettings">Application setting.</param>
		/// <param name="units">Inch or Metric.</param>
		/// <param name="stylecode">if not null, make sure a style control passes by applying the style change on the style setting with name if such exists on the feature.</param>
		/// <param name="algorithmId">Algorithm part algorithm Id as 0 if not present or unknown.</param>
		/// <returns>A list of variation config parameters.</returns>
		public IList<IStringPair> ListFeatureToVariationConfigParameterMapping(int featureId, Dictionary<string, string> featureParameterToValue,
			IApplicationSettings applicationSettings, Units units, string stylecode = null, int algorithmId = 0)
		{
			string featureParameters;
			string featureValues;
			// The dictionary becomes two comma-separated strings. A key or value that contains a
			// comma would shift the pairing between them.
			RuleEngineUtil.ConvertTableToPairOfStrings(featureParameterToValue, ',',
				out featureParameters, out featureValues);
			// Units is set on the context itself rather than added as a separate query parameter.
			var queryContext = new QueryContext(applicationSettings.CurrentQueryContext, units: units);
			QueryStringBuilder builder = new QueryStringBuilder(queryContext)
				.AddFeatureId(featureId)
				.AddFeatureParameters(featureParameters)
				.AddFeatureValues(featureValues)
				.AddStyleCode(stylecode)
				.AddAlgorithmId(algorithmId);
			// There is no callback parameter, so this call always waits for the result. The
			// timeout is 20000 ms (20 s).
			return WebAccessor.GetEnumerable<IStringPair>(ServiceName, "ListFeatureToVariationConfigParameterMapping", builder.ToString(), timeout: 20000);
		}

        /// <summary>
        /// An objectId of 0 is the default and is sent as given.
        /// </summary>
        public long GetCustomToolParentNodeId(IApplicationSettings applicationSettings, long objectId=0)
	    {
	        var queryContext = new QueryContext(applicationSettings.CurrentQueryContext);
	        return WebAccessor.Get<long>(ServiceName, "GetCustomToolParentNodeId", new QueryStringBuilder(queryContext).AddObjectId(objectId).ToString(), timeoutMillis: 20000);

	    }
	}
}
