using System;
using System.IO;
using System.Net;

namespace MiviNor.AndroidNet
{
	/// <summary>
	/// HTTP response as the mobile web client hands it back: status, URI, body stream, Last-Modified
	/// and the Expires header.
	/// </summary>
	public interface IMobileHttpWebResponse
	{
		HttpStatusCode StatusCode { get; }
		Uri ResponseUri { get; }
		Stream GetResponseStream();
		DateTime LastModified { get; }
		string GetResponseHeader(string headerName);
		long ContentLength { get; }
		string ExpiresResponseHeader { get; }
		void Close();
	}
}
