/*
 * Provides the Jalrovik edition's identity backed by the Jalrovik_Midenor brand. The support
 * e-mail and website are each resolved from that brand's catalog settings on every read, with the
 * base values used when the lookup gives null. The display name is taken from the label enum, not
 * from the brand.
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
	/// Identity of the Jalrovik edition; every support contact comes from the settings of the single
	/// brand it lists.
	/// </summary>
	public class ClientIdentityJalrovik : ClientIdentityBase
	{
		public override ClientAppPrivateLabel PrivateLabel
		{
			get { return ClientAppPrivateLabel.Jalrovik; }
		}

		public override IList<Brand> SupportedBrands
		{
			// The brand name, Jalrovik_Midenor, differs from the label, so catalog settings must
			// exist under this brand for the contact lookups to succeed.
			get { return new ListThreadSafe<Brand>() { Brand.Jalrovik_Midenor }; }
		}

		public override string SupportEmailAddress
		{
			get
			{
				return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.Jalrovik_Midenor, BrandSettingType.SupportEmailAddress) ?? base.SupportEmailAddress;
			}
		}

		public override string SupportWebsiteAddress
		{
			get
			{
				return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.Jalrovik_Midenor, BrandSettingType.SupportWebSiteAddress) ?? base.SupportWebsiteAddress;
			}
		}

		public override string ApplicationName
		{
			get
			{
				// The "G" format returns the enum member name, so this yields "Jalrovik" and
				// follows any rename of the label member.
				return ClientAppPrivateLabel.Jalrovik.ToString("G");
			}
		}
	}
}
