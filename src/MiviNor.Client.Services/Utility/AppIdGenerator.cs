using System.Runtime.InteropServices;

namespace MiviNor.Client.Services.Utility
{
    /// <summary>
    /// Describes the system the application runs on as the runtime reports it. The host registers
    /// it with ApplicationObjectsProvider before the first web session begins.
    /// </summary>
    public class AppIdGenerator : IAppIdGenerator
    {
        public string SystemInfo()
        {
            return RuntimeInformation.OSDescription;
        }
    }
}
