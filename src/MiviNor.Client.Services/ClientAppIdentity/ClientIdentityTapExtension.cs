/*
 * Defines one private label whose support email and website both come from its brand's plugin
 * settings in the brand catalog. Each keeps the base default when the lookup yields null.
 */
using System.Collections.Generic;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Common.Core;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.User;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Data;

namespace MiviNor.Client.Services.ClientAppIdentity
{
    /// <summary>
    /// Only the label, brand, contacts and name are overridden. EULAs, feeds and settings come from
    /// the base class.
    /// </summary>
    public class ClientIdentityTapExtension : ClientIdentityBase
    {
        public override ClientAppPrivateLabel PrivateLabel { get { return ClientAppPrivateLabel.TapExtension; } }

        public override IList<Brand> SupportedBrands
        {
            get { return new ListThreadSafe<Brand> { Brand.TapExtension }; }
        }
        public override string SupportEmailAddress { get { return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.TapExtension, BrandSettingType.SupportEmail) ?? base.SupportEmailAddress; } }
        /// <summary>
        /// Uses the WebSite setting type for the same brand as the email lookup.
        /// </summary>
        public override string SupportWebsiteAddress { get { return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.TapExtension, BrandSettingType.WebSite) ?? base.SupportWebsiteAddress; } }
        public override string ApplicationName
        {
            get { return "TapExtension"; }
        }
    }
}
