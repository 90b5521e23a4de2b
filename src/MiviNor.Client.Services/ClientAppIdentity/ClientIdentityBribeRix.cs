/*
 * Gives the client the BribeRix label's identity, with a fixed name and a single brand, and
 * resolves both support addresses afresh on each read.
 */
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Common.Core;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using System.Collections.Generic;

namespace MiviNor.Client.Services.ClientAppIdentity
{
  /// <summary>
  /// Identity for the BribeRix label; both the e-mail and the website come from brand settings.
  /// </summary>
  public class ClientIdentityBribeRix : ClientIdentityBase
  {
    public override ClientAppPrivateLabel PrivateLabel => ClientAppPrivateLabel.BribeRix;

    public override IList<Brand> SupportedBrands => new ListThreadSafe<Brand> { Brand.BribeRix };

    /// <summary>
    /// The ?. yields null when no catalogue is registered, and ?? then falls back to the base
    /// address; a null e-mail setting falls back the same way.
    /// </summary>
    public override string SupportEmailAddress => ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.BribeRix, BrandSettingType.CompanyEmailAddress) ?? base.SupportEmailAddress;

    /// <summary>
    /// Same chain for the website: a null catalogue or a null setting gives
    /// base.SupportWebsiteAddress.
    /// </summary>
    public override string SupportWebsiteAddress => ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.BribeRix, BrandSettingType.CompanyWebsite) ?? base.SupportWebsiteAddress;

    public override string ApplicationName => "BribeRix";
  }
}
