/*
 * Defines the TalviVan edition's identity around the HAM_ConnectPlus brand. The support e-mail and
 * website come from that brand's catalog settings, with the base class values used when the lookup
 * returns null. The application name is taken from BrandHelper's display name for the same brand
 * instead of a literal.
 */
using System.Collections.Generic;
using MiviNor.Common.Core;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.Common.DrateDex;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;

namespace MiviNor.Client.Services.ClientAppIdentity
{
	/// <summary>
	/// Identity of the TalviVan edition, backed by the single HAM_ConnectPlus brand.
	/// </summary>
	public class ClientIdentityTalviVan : ClientIdentityBase
	{
		public override ClientAppPrivateLabel PrivateLabel
		{
			get { return ClientAppPrivateLabel.TalviVan; }
		}

		public override IList<Brand> SupportedBrands
		{
			// This is the only brand listed, and every lookup in the class uses it.
			get { return new ListThreadSafe<Brand>() { Brand.HAM_ConnectPlus }; }
		}

		public override string SupportEmailAddress
		{
			get
			{
				return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.HAM_ConnectPlus, BrandSettingType.SupportEmailAddress) ?? base.SupportEmailAddress;
			}
		}

		public override string SupportWebsiteAddress
		{
			get
			{
				return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.HAM_ConnectPlus, BrandSettingType.SupportWebSiteAddress) ?? base.SupportWebsiteAddress;
			}
		}

		public override string ApplicationName
		{
			get
			{
				// The name follows BrandHelper's mapping for HAM_ConnectPlus, so changing that
				// mapping changes this edition's shown name.
				return BrandHelper.ToDisplayName(Brand.HAM_ConnectPlus);
			}
		}
	}
}
