/*
 * Ties one private label to its brand and display name. The support email comes from that brand's
 * plugin setting in the brand catalog, while the website is a fixed value rather than a catalog
 * lookup.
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
    /// Identity for the DalnoVio label, which supports only the DalnoVio brand.
    /// </summary>
    public class ClientIdentityDalnoVio : ClientIdentityBase
    {
        public override ClientAppPrivateLabel PrivateLabel { get { return ClientAppPrivateLabel.DalnoVio; } }

        public override IList<Brand> SupportedBrands
        {
            // The list is built anew each time, so the base class sees one item and
            // VersionUpgradeUrlBrandPrefix yields this brand's enum name.
            get { return new ListThreadSafe<Brand> { Brand.DalnoVio }; }
        }

        public override string SupportEmailAddress
        {
            // Falls back to the base address when the catalog service is unavailable or the
            // setting is null. An empty string is not null and is returned as is.
            get { return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.DalnoVio, BrandSettingType.SupportEmail) ?? base.SupportEmailAddress; }
        }

        public override string SupportWebsiteAddress { get { return "http://www.toolcatalog.example"; } }

        public override string ApplicationName { get { return "DalnoVio Cutting Tools"; } }
    }
}
