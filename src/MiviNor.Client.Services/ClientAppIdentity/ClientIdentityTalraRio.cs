/*
 * Gives the client the TalraRio label's identity: a fixed application name plus a support e-mail
 * looked up in the brand catalogue, falling back to ClientIdentityBase.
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
  /// Identity for the TalraRio label, whose only brand is TalraRio.
  /// </summary>
  public class ClientIdentityTalraRio : ClientIdentityBase
  {
      public override ClientAppPrivateLabel PrivateLabel => ClientAppPrivateLabel.TalraRio;

      /// <summary>
      /// Built anew on each read, so a caller that changes the list does not affect later reads.
      /// </summary>
      public override IList<Brand> SupportedBrands => new ListThreadSafe<Brand> { Brand.TalraRio };

      public override string SupportEmailAddress
      {
          get
          {
              IBrandCatalogActions brandCatalog = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();

              if (brandCatalog == null)
              {
                  return base.SupportEmailAddress;
              }

              // Falls back to the base address when the TalraRio e-mail setting is null; an empty
              // string is kept.
              return brandCatalog.GetBrandPluginSettingValue(Brand.TalraRio, BrandSettingType.CompanyEmailAddress) ?? base.SupportEmailAddress;
          }
      }
      public override string ApplicationName => "TalraRio";
  }
}
