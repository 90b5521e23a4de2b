/*
 * Calls operations of the remote /Base.svc service. Each method builds a query string from an
 * application query context, adds its own parameters, and hands the service name, operation name
 * and query string to WebAccessor, passing any callback through. Only ResetUserPassword reads the
 * settings injected at construction; the other methods use the settings argument the caller
 * supplies.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.Services.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Common.DrateDex;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Services.Remote
{
	public class BaseServiceNoSessionClient : ServiceClient, IBaseServiceNoSessionClient
	{
		/// <summary>
		/// Read only by ResetUserPassword, which has no settings parameter of its own.
		/// </summary>
		private readonly IApplicationSettings _appSettings;
		/// <summary>
		/// The base constructor binds every call to the "/Base.svc" service name used as
		/// ServiceName below.
		/// </summary>
		public BaseServiceNoSessionClient(IApplicationSettings appSettings, IMiviNorClient miviNorClient) : base(miviNorClient, "/Base.svc")
		{
			_appSettings = appSettings;
		}

		/// <summary>
		/// Gets the client application privatelabelsettings.
		/// </summary>
		/// <returns>The client application privatelabelsettings.</returns>
		public IClientAppPrivateLabelSettings GetClientAppPrivateLabelSettings(IApplicationSettings applicationSettings,
			string clientAppPrivateLabel,
			OnResult<IClientAppPrivateLabelSettings> onResult = null)
		{
			// Wraps the current context in a new QueryContext before building; the label then goes
			// out as the ClientAppPrivateLabel query parameter.
			QueryStringBuilder builder = new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext));
			builder.Add("ClientAppPrivateLabel", clientAppPrivateLabel);
			return WebAccessor.Get<IClientAppPrivateLabelSettings>(ServiceName, "GetClientAppPrivateLabelSettings", builder.ToString(), onResult);
		}

		/// <summary>
		/// Gets the brand settings.
		/// </summary>
		/// <returns>The brand settings.</returns>
		public IList<IBrandSettings> GetBrandSettings(IApplicationSettings applicationSettings, List<Brand> brands,
			OnResult<IList<IBrandSettings>> onResult = null)
		{
			// The brand list is carried inside the QueryContext itself rather than added as a
			// separate query parameter.
			QueryStringBuilder builder =
				new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, brands));
			// GetEnumerable is used because this operation returns a list of brand settings.
			return WebAccessor.GetEnumerable<IBrandSettings>(ServiceName, "GetBrandSettings", builder.ToString(), onResult);
		}

		/// <summary>
		/// Resets the user password. Not to be confused with resetting a profile password.
		/// </summary>
		/// <param name="emailAddress">Email address.</param>
		public IUserOperation ResetUserPassword(string emailAddress, OnResult<IUserOperation> onResult = null)
		{
			// Uses the injected settings, so the request carries whatever context is current in
			// them when the call is made.
			QueryStringBuilder builder = new QueryStringBuilder(_appSettings.CurrentQueryContext).AddEmailAddress(emailAddress);
			return WebAccessor.Get<IUserOperation>(ServiceName, "ResetUserPassword", builder.ToString(), onResult);
		}

		/// <summary>Gets options for the user profile.</summary>
		/// <param name="applicationSettings">Application settings.</param>
		/// <param name="cb">callback</param>
		/// <returns>User profile options.</returns>
		public IUserProfileOptions GetUserProfileOptions(IApplicationSettings applicationSettings, OnResult<IUserProfileOptions> cb = null)
		{
			// Only the query context is sent; this operation takes no extra parameters.
			QueryStringBuilder builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext);
			return WebAccessor.Get<IUserProfileOptions>(ServiceName, "GetUserProfileOptions", builder.ToString(), cb);
		}
	}
}
