/*
 * Identifies the JaldetiaWebProductSelector edition. It lists two brands, but every catalog lookup
 * here, for e-mail, website and live chat, targets MAPP_MAPPforStandardizers. The e-mail and
 * website fall back to the base values when the lookup returns null. The live chat URL instead
 * becomes an empty string when no catalog service is registered.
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
	public class ClientIdentityJaldetiaWebProductSelector : ClientIdentityBase
	{
		public override ClientAppPrivateLabel PrivateLabel
		{
			get { return ClientAppPrivateLabel.JaldetiaWebProductSelector; }
		}

		public override IList<Brand> SupportedBrands
		{
			// Both brands are listed, yet the contact getters below query only the first one.
			get { return new ListThreadSafe<Brand>() { Brand.MAPP_MAPPforStandardizers, Brand.JaldetiaWebProductSelector }; }
		}

		public override string SupportEmailAddress
		{
			get
			{
				return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.MAPP_MAPPforStandardizers, BrandSettingType.SupportEmailAddress) ?? base.SupportEmailAddress;
			}
		}

		public override string SupportWebsiteAddress
		{
			get
			{
				return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.MAPP_MAPPforStandardizers, BrandSettingType.SupportWebSiteAddress) ?? base.SupportWebsiteAddress;
			}
		}

		public override string LiveChatUrl
		{
			get
			{
				var brandCatalog = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();
				// Only a missing service maps to ""; a null setting value from a present catalog
				// is returned as null, because there is no ?? fallback here.
				return brandCatalog != null ? brandCatalog.GetBrandPluginSettingValue(Brand.MAPP_MAPPforStandardizers, BrandSettingType.LiveChatUrl) : "";
			}
		}

		public override string ApplicationName
		{
			get
			{
				return "JaldetiaWebProductSelector";
			}
		}
	}
}
