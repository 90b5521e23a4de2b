/*
 * Extends the per-brand catalog actions with plugin management. It loads brand plugins from a
 * folder and lists the brands that folder supports. It also passes in the client and settings,
 * takes the brand plugin settings, and aligns the loaded brands with the session's server brands
 * and the private-label inactive brands.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;
using System.Collections.Generic;

namespace MiviNor.Client.ServicesInterface.Branding
{
    public interface IBrandPluginManager : IBrandCatalogActions
    {
        void AdjustPluginBrandsWithServerBrands(List<Brand> sessionBrands);
        List<Brand> GetSupportedBrandPlugins(string brandPluginFolder);
        void InitializeBrandPluginSettings(IList<IBrandSettings> brandPluginSettings);
        void InitializeClientInterface(IMiviNorClient miviNorClient, IApplicationSettings currentSettings);
        /// <summary>
        /// Reports whether InitializeBrandPluginSettings has stored settings yet.
        /// </summary>
        bool IsBrandPluginSettingsInitialized { get; }
        bool LoadBrandPlugins(string brandPluginFolder);
        IList<Brand> LoadedBrands { get; }
        void UpdatePluginBrandsWithPrivateLabelSettings(IList<Brand> inactiveBrands);
    }
}
