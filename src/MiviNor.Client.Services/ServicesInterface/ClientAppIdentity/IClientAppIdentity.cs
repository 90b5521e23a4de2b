/*
 * The running application's identity as a private label. It covers name, icon, type, EULAs,
 * support and chat contacts, supported brands and whether the server enables auto-update. Two
 * setters replace the application type and the private-label settings. Single setting values are
 * read by setting type or through the whole settings object.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using System.Collections.Generic;
using System.Windows.Media;

namespace MiviNor.Client.ServicesInterface.ClientAppIdentity
{
    public interface IClientAppIdentity
    {
        string AppEULA { get; }
        ImageSource ApplicationIcon { get; }
        string ApplicationName { get; }
        ApplicationType ApplicationType { get; }
        IList<string> BrandsEULAs { get; }
        /// <summary>
        /// Looks up one value of the private-label settings by its setting type.
        /// </summary>
        string GetPrivateLabelSettingValue(ClientAppPrivateLabelSettingType settingType);
        IClientAppPrivateLabelSettings GetPrivateLabelSettings();
        bool IsAppAutoUpdateEnabledFromServer { get; }
        string LiveChatUrl { get; }
        ClientAppPrivateLabel PrivateLabel { get; }
        void SetApplicationType(ApplicationType applicationType);
        void SetPrivateLabelSettings(IClientAppPrivateLabelSettings privateLabelSettings);
        string SupportEmailAddress { get; }
        string SupportWebsiteAddress { get; }
        IList<Brand> SupportedBrands { get; }
    }
}
