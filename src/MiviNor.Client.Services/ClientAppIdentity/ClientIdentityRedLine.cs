/*
 * Identifies the RedLine edition, which is backed by the MAPP_FlywheelOpti brand despite its label
 * and name. The support e-mail and website are read from that brand's catalog settings on each
 * access. The base class values are used whenever the catalog service or the setting is null.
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
	public class ClientIdentityRedLine : ClientIdentityBase
	{
		public override ClientAppPrivateLabel PrivateLabel
		{
			get { return ClientAppPrivateLabel.RedLine; }
		}

		public override IList<Brand> SupportedBrands
		{
			// The single brand listed here is the one that both contact lookups query, so they
			// stay consistent with it.
			get { return new ListThreadSafe<Brand>() { Brand.MAPP_FlywheelOpti }; }
		}

		public override string SupportEmailAddress
		{
			get
			{
				return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.MAPP_FlywheelOpti, BrandSettingType.SupportEmailAddress) ?? base.SupportEmailAddress;
			}
		}

		public override string SupportWebsiteAddress
		{
			get
			{
				// This is the same lookup as for e-mail but with the website setting type, so both
				// contacts come from the same brand entry.
				return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.MAPP_FlywheelOpti, BrandSettingType.SupportWebSiteAddress) ?? base.SupportWebsiteAddress;
			}
		}

		public override string ApplicationName
		{
			get
			{
				return "RedLine";
			}
		}
	}
}
