/*
 * Exposes HttpWebRequest and HttpWebResponse property accesses as extension methods, each a single
 * assignment or read of the matching property.
 */
using System;
using MiviNor.Client.Services.Remote;

namespace System.Net
{
	public static class HttpExtensions
	{
		public static void SetAutomaticDecompression (this HttpWebRequest request, DecompressionMethods methods)
		{
			request.AutomaticDecompression = methods;
		}

		public static void SetIfModifiedSince (this HttpWebRequest request, DateTime value)
		{
			request.IfModifiedSince = value;
		}

		public static DateTime GetLastModified(this HttpWebResponse response)
		{
			return response.LastModified;
		}
	}
}
