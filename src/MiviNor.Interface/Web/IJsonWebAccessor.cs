namespace MiviNor.Interface.Web
{
	using System.Net;

	/// <summary>
	/// Interface for WebAccessor class.
	/// </summary>
	public interface IJsonWebAccessor
	{
		/// <summary>
		/// Gets the HTTP(S) web server address.
		/// </summary>
		/// <value>The server.</value>
		string ServerAddress { get; }

		/// <summary>
		/// Gets default URI parameter.
		/// </summary>
		/// <value>The default URI parameter.</value>
		string DefaultUriParameter { get; }

		/// <summary>
		/// Gets credentials used to log into the web service.
		/// </summary>
		/// <value>The credentials.</value>
		ICredentials Credentials { get; }

		/// <summary>
		/// Posts JSON formatted request.
		/// </summary>
		/// <param name="methodName">Name of the method.</param>
		/// <param name="requestBody">The request body.</param>
		/// <param name="response">The response.</param>
		/// <param name="uriParameter">The URI parameter.</param>
		/// <param name="serverPath">The server path - a root of resource.</param>
		/// <returns>is post operation successful.</returns>
		bool PostRequest(string methodName, object requestBody, out HttpWebResponse response, string uriParameter = null, string serverPath = null);

		/// <summary>
		/// Processes the response body.
		/// </summary>
		/// <param name="responseBody">The response body.</param>
		/// <returns>Dynamic string-based object.</returns>
		object ConvertStringBodyToDynamic(string responseBody);
	}
}
