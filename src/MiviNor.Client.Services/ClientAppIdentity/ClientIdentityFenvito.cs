/*
 * Binds one private label to its brand and display name. Both the support email and the website
 * are looked up in that brand's plugin settings, and each falls back to the base default when no
 * value is returned.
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
    /// Identity for the Fenvito label, which supports only the Fenvito brand.
    /// </summary>
    public class ClientIdentityFenvito : ClientIdentityBase
    {
        public override ClientAppPrivateLabel PrivateLabel { get { return ClientAppPrivateLabel.Fenvito; } }

        /// <summary>
        /// The list is built anew on every read and holds just this brand.
        /// </summary>
        public override IList<Brand> SupportedBrands
        {
            get { return new ListThreadSafe<Brand> { Brand.Fenvito }; }
        }

        public override string SupportEmailAddress
        {
            // The ?. and ?? together cover a missing catalog service and a null setting. Any
            // non-null value is used, even an empty one.
            get { return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.Fenvito, BrandSettingType.SupportEmail) ?? base.SupportEmailAddress; }
        }

        /// <summary>
        /// Uses the same lookup as the email, but with the WebSite setting type.
        /// </summary>
        public override string SupportWebsiteAddress { get { return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.Fenvito, BrandSettingType.WebSite) ?? base.SupportWebsiteAddress; } }

        public override string ApplicationName { get { return "FENVITO"; } }
    }
}
