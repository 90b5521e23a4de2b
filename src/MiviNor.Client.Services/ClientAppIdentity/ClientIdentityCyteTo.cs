/*
 * Gives the client the JamesCyteToCo label's identity; the brand, the name and both support
 * addresses all derive from the Quavarix brand and are read again on every access.
 */
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Common.Core;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.Common.DrateDex;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using System.Collections.Generic;

namespace MiviNor.Client.Services.ClientAppIdentity
{
  /// <summary>
  /// Identity for the JamesCyteToCo label; its brand is the Quavarix brand.
  /// </summary>
  public class ClientIdentityCyteTo : ClientIdentityBase
  {
    public override ClientAppPrivateLabel PrivateLabel => ClientAppPrivateLabel.JamesCyteToCo;

    /// <summary>
    /// Fresh list per read; caller edits are not kept.
    /// </summary>
    public override IList<Brand> SupportedBrands => new ListThreadSafe<Brand> { Brand.Quavarix };

    /// <summary>
    /// Null from either the catalogue lookup or the setting makes ?? return the base e-mail
    /// address.
    /// </summary>
    public override string SupportEmailAddress => ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.Quavarix, BrandSettingType.CompanyEmailAddress) ?? base.SupportEmailAddress;

    /// <summary>
    /// The website follows the same rule, falling back to base.SupportWebsiteAddress.
    /// </summary>
    public override string SupportWebsiteAddress => ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.Quavarix, BrandSettingType.CompanyWebsite) ?? base.SupportWebsiteAddress;

    /// <summary>
    /// The name follows the Quavarix brand's display name.
    /// </summary>
    public override string ApplicationName => BrandHelper.ToDisplayName(Brand.Quavarix);
  }
}
