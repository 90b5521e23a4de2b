using System.Collections.Generic;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Common.Core;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;

namespace MiviNor.Client.Services.ClientAppIdentity
{
    /// <summary>
    /// Identity for the Alviria label, which supports only the Alviria brand.
    /// </summary>
    public class ClientIdentityAlviria : ClientIdentityBase
    {
        public override ClientAppPrivateLabel PrivateLabel { get { return ClientAppPrivateLabel.Alviria; } }

        public override IList<Brand> SupportedBrands
        {
            get { return new ListThreadSafe<Brand> { Brand.Alviria }; }
        }

        public override string SupportEmailAddress
        {
            // A missing catalog or missing e-mail setting falls back to the base address.
            get { return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.Alviria, BrandSettingType.Email) ?? base.SupportEmailAddress; }
        }

        public override string ApplicationName { get { return "Alviria"; } }
    }
}
