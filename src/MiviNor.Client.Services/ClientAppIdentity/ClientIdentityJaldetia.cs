/*
 * Gives the client its Jaldetia label identity, with support e-mail, website and live chat each
 * fetched from the brand catalog service whenever they are read. E-mail and website fall back to
 * the base class values when the service or the setting is missing. Live chat has a different
 * fallback, so the three getters do not behave the same on missing data.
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
  /// Covers both Jaldetia and Dalnovel, but every setting below is read from Brand.Jaldetia alone.
  /// </summary>
  public class ClientIdentityJaldetia : ClientIdentityBase
  {
    public override ClientAppPrivateLabel PrivateLabel => ClientAppPrivateLabel.Jaldetia;

    /// <summary>
    /// A new two-item list is built on each read, so edits to the returned list are not kept.
    /// </summary>
    public override IList<Brand> SupportedBrands => new ListThreadSafe<Brand> { Brand.Jaldetia, Brand.Dalnovel };

    public override string SupportEmailAddress
    {
      get
      {
        var brandsPluginSettingsActions = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();
        // When no catalog service is registered, the base address is kept. The same applies when
        // the lookup below returns null.
        if (brandsPluginSettingsActions == null) return base.SupportEmailAddress;

        return brandsPluginSettingsActions.GetBrandPluginSettingValue(Brand.Jaldetia, BrandSettingType.SupportEmail) ?? base.SupportEmailAddress;
      }
    }

    public override string SupportWebsiteAddress
    {
      get
      {
        var brandsPluginSettingsActions = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();
        // This uses the same two-step fallback as the e-mail getter: no service gives the base
        // website, and a null setting does too.
        if (brandsPluginSettingsActions == null) return base.SupportWebsiteAddress;

        return brandsPluginSettingsActions.GetBrandPluginSettingValue(Brand.Jaldetia, BrandSettingType.SupportWebsite) ?? base.SupportWebsiteAddress;
      }
    }

    /// <summary>
    /// This getter never uses a base class value. With no catalog service it returns an empty
    /// string. Otherwise it returns whatever the lookup gives, null included, because there is no
    /// ?? fallback here.
    /// </summary>
    public override string LiveChatUrl
    {
      get
      {
        var brandsPluginSettingsActions = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();

        // ReSharper disable once ConvertIfStatementToReturnStatement
        if (brandsPluginSettingsActions == null) return "";

        return brandsPluginSettingsActions.GetBrandPluginSettingValue(Brand.Jaldetia, BrandSettingType.LiveChatUrl);
      }
    }

    public override string ApplicationName => "Jaldetia";
  }
}
