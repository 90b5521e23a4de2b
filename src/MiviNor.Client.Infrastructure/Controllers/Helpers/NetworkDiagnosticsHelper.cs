using System;

namespace MiviNor.Client.Infrastructure.Controllers.Helpers
{
    public class NetworkDiagnosticsHelper
    {
        /// <summary>
        /// Retrieves whether there is a functional internet connection
        /// </summary>
        public static bool IsNetworkAvailable(long minimumSpeed = 0)
        {
            return IsNetworkAvailableHandler.Invoke(minimumSpeed);
        }

        /// <summary>
        /// This must be assigned before IsNetworkAvailable is called. While it is null, that call
        /// throws NullReferenceException.
        /// </summary>
        public static Func<long, bool> IsNetworkAvailableHandler { get; set; }
    }
}
