/*
 * Supplies what the client shows for the Eldatix private label: its brand list, application name,
 * support e-mail and support website. The e-mail is fetched from the brand catalog service on
 * every read, and any member not overridden here comes from ClientIdentityBase.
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
  /// Eldatix identity. The e-mail is read from Eldatix's brand settings, but the website is fixed
  /// and ignores those settings.
  /// </summary>
  public class ClientIdentityEldatix : ClientIdentityBase
  {
    public override ClientAppPrivateLabel PrivateLabel => ClientAppPrivateLabel.Eldatix;

    /// <summary>
    /// The expression body builds a new one-item list on each read, so changes a caller makes to it
    /// are gone on the next read.
    /// </summary>
    public override IList<Brand> SupportedBrands => new ListThreadSafe<Brand> { Brand.Eldatix };

    public override string SupportEmailAddress
    {
      get
      {
        // The service is resolved on every read, not cached. If none is registered, or it returns
        // null for this setting, the base class address is used.
        var brandsPluginSettingsActions = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();
        if (brandsPluginSettingsActions == null) return base.SupportEmailAddress;

        return brandsPluginSettingsActions.GetBrandPluginSettingValue(Brand.Eldatix, BrandSettingType.SupportEmail) ?? base.SupportEmailAddress;
      }
    }

    public override string SupportWebsiteAddress => "http://www.mivinor.com";

    public override string ApplicationName => "Eldatix";
  }
}
