/*
 * Defines the ElrenorTool edition's identity around the ELRENOR_Cutters_Plus brand. The support
 * e-mail and website are read from that brand's catalog settings, with the base class values as
 * fallback. The display name is derived from the same brand enum member instead of being written
 * as a literal.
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
	/// Identity of the ElrenorTool edition, backed by the single ELRENOR_Cutters_Plus brand.
	/// </summary>
	public class ClientIdentityElrenorTool : ClientIdentityBase
	{
		public override ClientAppPrivateLabel PrivateLabel
		{
			get { return ClientAppPrivateLabel.ElrenorTool; }
		}

		public override IList<Brand> SupportedBrands
		{
			// Each read allocates a fresh single-entry list.
			get { return new ListThreadSafe<Brand>() { Brand.ELRENOR_Cutters_Plus }; }
		}

		public override string SupportEmailAddress
		{
			get
			{
				return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.ELRENOR_Cutters_Plus, BrandSettingType.SupportEmailAddress) ?? base.SupportEmailAddress;
			}
		}

		public override string SupportWebsiteAddress
		{
			get
			{
				return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.ELRENOR_Cutters_Plus, BrandSettingType.SupportWebSiteAddress) ?? base.SupportWebsiteAddress;
			}
		}

		public override string ApplicationName
		{
			get
			{
				// Enum ToString yields the member name, here "ELRENOR_Cutters_Plus" with its
				// underscores, so renaming the enum member changes the shown application name.
				return Brand.ELRENOR_Cutters_Plus.ToString();
			}
		}
	}
}
