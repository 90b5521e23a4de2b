/*
 * Supplies the QuaroFen label identity, which maps that label to a single brand whose settings
 * feed the support e-mail on each read. The support website is a fixed string, and the remaining
 * members come from ClientIdentityBase.
 */
using System.Collections.Generic;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Client.ServicesInterface.ClientAppIdentity;
using MiviNor.Common.Core;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;

namespace MiviNor.Client.Services.ClientAppIdentity
{
  /// <summary>
  /// Identity for the QuaroFen label. It covers only Brand.Prototype, so its support e-mail is
  /// read from that brand's settings.
  /// </summary>
  public class ClientIdentityQuaroFen : ClientIdentityBase
  {
    public override ClientAppPrivateLabel PrivateLabel => ClientAppPrivateLabel.QuaroFen;

    /// <summary>
    /// This list is rebuilt on each read. The brand here is Brand.Prototype, not Brand.Quarofen,
    /// and that is the brand the e-mail lookup below uses.
    /// </summary>
    public override IList<Brand> SupportedBrands => new ListThreadSafe<Brand> { Brand.Prototype };

    public override string SupportEmailAddress
    {
      get
      {
        var brandsPluginSettingsActions = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();
        // If no catalog service is registered, or the lookup returns null, the base class address
        // is used.
        if (brandsPluginSettingsActions == null) return base.SupportEmailAddress;

        return brandsPluginSettingsActions.GetBrandPluginSettingValue(Brand.Prototype, BrandSettingType.SupportEmail) ?? base.SupportEmailAddress;
      }
    }

    /// <summary>
    /// This is a constant that never consults the brand catalog, unlike the e-mail above.
    /// </summary>
    public override string SupportWebsiteAddress => "http://www.mivinor.com";

    public override string ApplicationName => "QuaroFen";
  }
}
