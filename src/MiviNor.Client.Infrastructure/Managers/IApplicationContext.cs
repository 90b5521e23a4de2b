/*
 * Extends IContext with access to the application configuration and settings, the controller
 * activity, and the supported cultures.
 */
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Interface;
using System.Collections.Generic;
using System.Globalization;

namespace MiviNor.Client.Infrastructure.Managers
{
    public interface IApplicationContext : IContext
    {
        IApplicationConfiguration GetApplicationConfiguration();
        IApplicationSettings GetApplicationSettings();

        IActivity GetControllerActivity();

        /// <summary>
        /// Returns the cultures as a list of CultureInfo objects.
        /// </summary>
        List<CultureInfo> GetSupportedCulturInfos();
    }
}
