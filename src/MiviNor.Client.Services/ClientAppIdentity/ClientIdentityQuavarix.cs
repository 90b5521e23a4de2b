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
  /// Identity for the Quavarix label; its brand is DalnoVio, not the Quavarix brand.
  /// </summary>
  public class ClientIdentityQuavarix : ClientIdentityBase
  {
      public override ClientAppPrivateLabel PrivateLabel => ClientAppPrivateLabel.Quavarix;

      /// <summary>
      /// A new list is built on every read, so changes to it are not kept.
      /// </summary>
      public override IList<Brand> SupportedBrands => new ListThreadSafe<Brand> { Brand.DalnoVio };

      public override string SupportEmailAddress
      {
          get
          {
              // Falls back to the base address when no catalogue is registered or DalnoVio has no
              // e-mail setting.
              IBrandCatalogActions brandCatalog = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();

              if (brandCatalog == null)
              {
                  return base.SupportEmailAddress;
              }

              return brandCatalog.GetBrandPluginSettingValue(Brand.DalnoVio, BrandSettingType.CompanyEmailAddress) ?? base.SupportEmailAddress;
          }
      }
      /// <summary>
      /// The website is fixed here rather than read from brand settings.
      /// </summary>
      public override string SupportWebsiteAddress => "http://www.support.example";
      public override string ApplicationName => "Quavarix Cutting Tools";
  }
}
