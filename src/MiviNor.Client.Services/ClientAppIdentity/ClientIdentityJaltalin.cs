/*
 * Assigns one private label its brand and display name. It reads the support email from that
 * brand's plugin setting in the brand catalog, with the base default as fallback, and returns a
 * fixed website.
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
    /// Identity for the Jaltalin label, which supports only the Jaltalin brand.
    /// </summary>
    public class ClientIdentityJaltalin : ClientIdentityBase
    {
        public override ClientAppPrivateLabel PrivateLabel { get { return ClientAppPrivateLabel.Jaltalin; } }

        public override IList<Brand> SupportedBrands
        {
            // A fresh single-item list is returned per read. The base EULA cache captures it only
            // on its first access.
            get { return new ListThreadSafe<Brand> { Brand.Jaltalin }; }
        }

        public override string SupportEmailAddress
        {
            // The base default is used when the catalog service is missing or returns null for the
            // setting.
            get { return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.Jaltalin, BrandSettingType.SupportEmail) ?? base.SupportEmailAddress; }
        }

        public override string SupportWebsiteAddress { get { return "http://www.toolcatalog.example"; } }

        public override string ApplicationName { get { return "Jaltalin Cutting Tools"; } }
    }
}
