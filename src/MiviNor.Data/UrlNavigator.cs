/*
 * Returns false for a null, empty or whitespace url; otherwise passes it to ProcessMobile.Start
 * and returns true.
 */
using MiviNor.Common.Core;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class UrlNavigator : IUrlNavigator
    {
        public bool Navigate(string url)
        {
            if (url.IsNullOrEmptyOrWhiteSpace())
            {
                return false;
            }

            ProcessMobile.Start(url);
            return true;
        }
    }
}
