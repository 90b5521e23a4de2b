/*
 * Adapts an HttpResponseMessage to IWebResponse by wrapping it in an HttpResponseMessageWrapper
 * through an extension method.
 */
using System.Net;
using System.Net.Http;

// ReSharper disable once CheckNamespace
namespace MiviNor.Client.Services.Remote
{
	public static class HttpClientExtensions
	{
		public static IWebResponse ToIWebResponse(this HttpResponseMessage message)
		{
			return new HttpResponseMessageWrapper(message);
		}
	}
}
