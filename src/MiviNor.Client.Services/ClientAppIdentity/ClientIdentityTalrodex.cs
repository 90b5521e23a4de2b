/*
 * Supplies the Talrodex private label identity, which supports one brand under one application
 * name. The support e-mail is fetched from the brand catalog service on each read. Every other
 * member, website and live chat included, is inherited unchanged from ClientIdentityBase.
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
  /// Talrodex identity. Only the support e-mail is taken from brand settings; the website and live
  /// chat come from the base class.
  /// </summary>
  public class ClientIdentityTalrodex : ClientIdentityBase
  {
    public override ClientAppPrivateLabel PrivateLabel => ClientAppPrivateLabel.Talrodex;

    /// <summary>
    /// The expression body returns a new one-item list per read, so edits made by callers are not
    /// kept.
    /// </summary>
    public override IList<Brand> SupportedBrands => new ListThreadSafe<Brand> { Brand.Talrodex };

    public override string SupportEmailAddress
    {
      get
      {
        var brandsPluginSettingsActions = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();
        // If no catalog service is registered, or the lookup below returns null, the base class
        // address is used.
        if (brandsPluginSettingsActions == null) return base.SupportEmailAddress;

        return brandsPluginSettingsActions.GetBrandPluginSettingValue(Brand.Talrodex, BrandSettingType.SupportEmail) ?? base.SupportEmailAddress;
      }
    }

    public override string ApplicationName => "Talrodex";
  }
}
