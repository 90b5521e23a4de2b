/*
 * Supplies the CalteLor edition's identity by overriding ClientIdentityBase members with a fixed
 * label and name, a one-brand list, and support contacts read from brand settings. Each contact
 * getter looks up IBrandCatalogActions through ApplicationObjectsProvider on every read and falls
 * back to the base value when the service or the setting is null.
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
	/// <summary>
	/// Identity of the CalteLor edition, backed by the single CalteLor brand.
	/// </summary>
	public class ClientIdentityCalteLor : ClientIdentityBase
	{
		public override ClientAppPrivateLabel PrivateLabel
		{
			get { return ClientAppPrivateLabel.CalteLor; }
		}

		public override IList<Brand> SupportedBrands
		{
			// A new list is built on every read, so a caller that changes the returned list does
			// not affect what the next read returns.
			get { return new ListThreadSafe<Brand>() { Brand.CalteLor }; }
		}

		public override string SupportEmailAddress
		{
			get
			{
				// Only null triggers the fallback to the base value; an empty string from the
				// catalog is returned as it is.
				return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.CalteLor, BrandSettingType.SupportEmailAddress) ?? base.SupportEmailAddress;
			}
		}

		public override string SupportWebsiteAddress
		{
			get
			{
				return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.CalteLor, BrandSettingType.SupportWebSiteAddress) ?? base.SupportWebsiteAddress;
			}
		}

		public override string ApplicationName
		{
			get
			{
				return "CalteLor";
			}
		}
	}
}
