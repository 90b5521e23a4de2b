/*
 * Gives one private label its brand and display name. The support email is read from the brand's
 * plugin setting, and the base default is used when that returns null.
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
    /// The website stays the base default, since it is not overridden here.
    /// </summary>
    public class ClientIdentityTotem : ClientIdentityBase
    {
        public override ClientAppPrivateLabel PrivateLabel { get { return ClientAppPrivateLabel.Totem; } }

        public override IList<Brand> SupportedBrands
        {
            // Each read creates a new list holding just this brand.
            get { return new ListThreadSafe<Brand> { Brand.Totem }; }
        }

        public override string SupportEmailAddress { get { return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.Totem, BrandSettingType.SupportEmail) ?? base.SupportEmailAddress; } }

        public override string ApplicationName
        {
            get { return "Totem"; }
        }
    }
}
