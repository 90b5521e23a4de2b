/*
 * Describes the AlliedMachinery label to the client: a single Allied brand, a support e-mail
 * looked up in the brand catalogue on every read, and a name taken from the Allied display name.
 * Everything not overridden here comes from ClientIdentityBase.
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
  public class ClientIdentityAllied : ClientIdentityBase
  {
      public override ClientAppPrivateLabel PrivateLabel => ClientAppPrivateLabel.AlliedMachinery;

      /// <summary>
      /// A new list is built on each read, so edits to a returned list are not kept.
      /// </summary>
      public override IList<Brand> SupportedBrands => new ListThreadSafe<Brand> { Brand.Allied };

      public override string SupportEmailAddress
      {
          get
          {
              IBrandCatalogActions brandCatalog = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();

              if (brandCatalog == null)
              {
                  return base.SupportEmailAddress;
              }

              return brandCatalog.GetBrandPluginSettingValue(Brand.Allied, BrandSettingType.CompanyEmailAddress) ?? base.SupportEmailAddress;
          }
      }

      public override string ApplicationName => BrandHelper.ToDisplayName(Brand.Allied);
  }
}
