/*
 * Declares calls for private-label settings, brand settings, user profile options and a password
 * reset by email address. GetClientAppPrivateLabelSettings, GetBrandSettings and
 * GetUserProfileOptions take IApplicationSettings; ResetUserPassword needs only the email address.
 * Each of the four takes an optional callback defaulting to null.
 */
using System.Collections.Generic;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IBaseServiceNoSessionClient : IServiceClient
    {
        IClientAppPrivateLabelSettings GetClientAppPrivateLabelSettings(IApplicationSettings applicationSettings, string clientAppPrivateLabel, OnResult<IClientAppPrivateLabelSettings> onResult = null);
        IList<IBrandSettings> GetBrandSettings(IApplicationSettings applicationSettings, List<Brand> brands, OnResult<IList<IBrandSettings>> onResult = null);
        IUserOperation ResetUserPassword(string emailAddress, OnResult<IUserOperation> onResult = null);
        IUserProfileOptions GetUserProfileOptions(IApplicationSettings applicationSettings, OnResult<IUserProfileOptions> cb = null);
    }
}
