/*
 * Links one private label to its brand and display name. The support email is looked up in the
 * brand's plugin settings with the base default as fallback, and the website is a fixed value.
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
    /// Identity for the Zalvivia label, which supports only the Zalvivia brand.
    /// </summary>
    public class ClientIdentityZalvivia : ClientIdentityBase
    {
        public override ClientAppPrivateLabel PrivateLabel { get { return ClientAppPrivateLabel.Zalvivia; } }

        /// <summary>
        /// A new one-item list is returned per read, and VersionUpgradeUrlBrandPrefix turns it into
        /// this brand's enum name.
        /// </summary>
        public override IList<Brand> SupportedBrands { get { return new ListThreadSafe<Brand> { Brand.Zalvivia }; } }

        /// <summary>
        /// A null from the catalog service or from its setting leaves the base address.
        /// </summary>
        public override string SupportEmailAddress { get { return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.Zalvivia, BrandSettingType.SupportEmail) ?? base.SupportEmailAddress; } }

        public override string SupportWebsiteAddress { get { return "http://www.toolcatalog.example"; } }

        public override string ApplicationName { get { return "Zalvivia"; } }
    }
}
