/*
 * Supplies the Raptor label identity. The support e-mail is read from Brand.Raptor's catalog
 * settings on every access and falls back to the base class. The website is a fixed string, and
 * all else is inherited from ClientIdentityBase.
 */
using System.Collections.Generic;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using MiviNor.Common.Core.ThreadSafeCollections;

namespace MiviNor.Client.Services.ClientAppIdentity
{
  public class ClientIdentityRaptor : ClientIdentityBase
  {
    public override ClientAppPrivateLabel PrivateLabel => ClientAppPrivateLabel.Raptor;

    /// <summary>
    /// A new single-brand list is made on each read, so caller edits to it are not kept.
    /// </summary>
    public override IList<Brand> SupportedBrands => new ListThreadSafe<Brand> { Brand.Raptor };

    public override string SupportEmailAddress
    {
      get
      {
        var brandsPluginSettingsActions = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();
        // If no catalog service is registered, or the lookup returns null, the base class address
        // is used.
        if (brandsPluginSettingsActions == null) return base.SupportEmailAddress;

        return brandsPluginSettingsActions.GetBrandPluginSettingValue(Brand.Raptor, BrandSettingType.SupportEmail) ?? base.SupportEmailAddress;
      }
    }

    public override string SupportWebsiteAddress => "http://www.mivinor.com";

    public override string ApplicationName => "Raptor";
  }
}
