/*
 * Only targets starting with http are opened, through the registered IUrlOpener; anything else is
 * ignored.
 */
using MiviNor.Mobile.CommonPCL.Interfaces;

namespace MiviNor.Common.Core
{
    public class ProcessMobile
    {
        public static void Start(string process)
        {
            if (process.StartsWith("http"))
            {
                ApplicationObjectsProvider.Instance.Get<IUrlOpener>().OpenUrl(process);
            }
        }
    }
}
