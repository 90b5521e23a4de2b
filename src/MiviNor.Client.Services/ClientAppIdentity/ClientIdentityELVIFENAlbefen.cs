/*
 * Identifies the ELVIFENAlbefen edition. The label and display name use one spelling, while the
 * brand and its catalog settings use Brand.ELVIFEN_Albefen. The support e-mail and website each
 * come from that brand's catalog settings, with the base class values as fallback when the catalog
 * or the setting returns null.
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
	/// Identity of the ELVIFENAlbefen edition, backed by the single ELVIFEN_Albefen brand.
	/// </summary>
	public class ClientIdentityELVIFENAlbefen : ClientIdentityBase
	{
		public override ClientAppPrivateLabel PrivateLabel
		{
			get { return ClientAppPrivateLabel.ELVIFENAlbefen; }
		}

		public override IList<Brand> SupportedBrands
		{
			// The brand member has an underscore that the label and name do not, so adding a
			// matching brand means using this exact enum member.
			get { return new ListThreadSafe<Brand>() { Brand.ELVIFEN_Albefen }; }
		}

		public override string SupportEmailAddress
		{
			get
			{
				return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.ELVIFEN_Albefen, BrandSettingType.SupportEmailAddress) ?? base.SupportEmailAddress;
			}
		}

		public override string SupportWebsiteAddress
		{
			get
			{
				// An empty catalog value is returned unchanged, because only null falls through to
				// the base address.
				return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.ELVIFEN_Albefen, BrandSettingType.SupportWebSiteAddress) ?? base.SupportWebsiteAddress;
			}
		}

		public override string ApplicationName
		{
			get
			{
				return "ELVIFENAlbefen";
			}
		}
	}
}
