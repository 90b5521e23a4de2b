/*
 * Gives the client the Ixrivik variant of the Jaldetia label: its brand list, display name, icon
 * and contact details. Support e-mail, website and live chat URL are each read from the brand
 * catalog service at the moment the property is read, never stored. E-mail and website drop back
 * to ClientIdentityBase when the service is missing or yields null. Live chat uses an empty string
 * only when the service is missing. The icon comes from a pack URI resource instead of the base
 * class.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Imaging;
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
  /// Ixrivik-branded Jaldetia identity. It covers Brand.Jaldetia only and reads all of its settings from
  /// that brand.
  /// </summary>
  public class ClientIdentityJaldetiaIxrivik : ClientIdentityBase
  {
    public override ClientAppPrivateLabel PrivateLabel => ClientAppPrivateLabel.JaldetiaIxrivik;

    /// <summary>
    /// Built anew on every read, so the returned list can be changed without affecting later reads.
    /// </summary>
    public override IList<Brand> SupportedBrands => new ListThreadSafe<Brand> { Brand.Jaldetia };

    public override string SupportEmailAddress
    {
      get
      {
        var brandsPluginSettingsActions = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();
        // Two fallbacks lead to the base address: no service registered, or a null value from the
        // lookup.
        if (brandsPluginSettingsActions == null) return base.SupportEmailAddress;
        return brandsPluginSettingsActions.GetBrandPluginSettingValue(Brand.Jaldetia, BrandSettingType.SupportEmail) ?? base.SupportEmailAddress;
      }
    }

    public override string SupportWebsiteAddress
    {
      get
      {
        var brandsPluginSettingsActions = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();
        if (brandsPluginSettingsActions == null) return base.SupportWebsiteAddress;

        return brandsPluginSettingsActions.GetBrandPluginSettingValue(Brand.Jaldetia, BrandSettingType.SupportWebsite) ?? base.SupportWebsiteAddress;
      }
    }

    public override string LiveChatUrl
    {
      get
      {
        // Unlike e-mail and website, there is no base class fallback here. An absent service gives
        // an empty string, and otherwise the lookup result is passed through as is, including
        // null.
        var brandsPluginSettingsActions = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();

        // ReSharper disable once ConvertIfStatementToReturnStatement
        if (brandsPluginSettingsActions == null) return "";

        return brandsPluginSettingsActions.GetBrandPluginSettingValue(Brand.Jaldetia, BrandSettingType.LiveChatUrl);
      }
    }

    public override string ApplicationName => "JALDETIA Ixrivik";

    /// <summary>
    /// The icon is not cached. Every read decodes a new frame from the resource the pack URI points
    /// to.
    /// </summary>
    public override ImageSource ApplicationIcon => BitmapFrame.Create(new Uri(@"pack://application:8/MiviNorClientImageResources;component/Icons/JALDETIA-IxrivikIcon.ico"));
  }
}
