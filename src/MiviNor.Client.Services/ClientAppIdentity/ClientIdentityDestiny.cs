/*
 * Provides the Destiny edition's identity. It uses a fixed label and name, a one-brand list, and
 * support e-mail and website values from the Destiny brand's catalog settings. Each of the two
 * contact getters resolves the catalog again on every read and returns the base value when the
 * lookup gives null.
 */
using System.Collections.Generic;
using MiviNor.Common.Core;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;

namespace MiviNor.Client.Services.ClientAppIdentity
{
	public class ClientIdentityDestiny : ClientIdentityBase
	{
		public override ClientAppPrivateLabel PrivateLabel
		{
			get { return ClientAppPrivateLabel.Destiny; }
		}

		public override IList<Brand> SupportedBrands
		{
			get { return new ListThreadSafe<Brand>() { Brand.Destiny }; }
		}

		public override string SupportEmailAddress
		{
			get
			{
				// If the service is absent, GetBrandPluginSettingValue is never called, and the
				// chain returns the base address.
				return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.Destiny, BrandSettingType.SupportEmailAddress) ?? base.SupportEmailAddress;
			}
		}

		public override string SupportWebsiteAddress
		{
			get
			{
				// The lookup differs from the e-mail one only in the setting type, so both
				// contacts come from the same brand entry.
				return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.Destiny, BrandSettingType.SupportWebSiteAddress) ?? base.SupportWebsiteAddress;
			}
		}

		public override string ApplicationName
		{
			get
			{
				return "Destiny";
			}
		}
	}
}
