// Stand-in of ModernHttpClient (the native-stack HTTP handler for Xamarin) for running the app on
// this machine: the managed HttpClientHandler of .NET does the work.
using System.Net.Http;

namespace ModernHttpClient
{
	public class NativeMessageHandler : HttpClientHandler
	{
	}
}
