/*
 * Defines the Meltazo edition's identity with a Meltazo label and brand. The support e-mail and
 * website come from that brand's catalog settings, with the base class as fallback when the
 * service or setting is null. The application name is produced from the label enum.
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
	/// Identity of the Meltazo edition, backed by the single Meltazo brand.
	/// </summary>
	public class ClientIdentityMeltazo : ClientIdentityBase
	{
		public override ClientAppPrivateLabel PrivateLabel
		{
			get { return ClientAppPrivateLabel.Meltazo; }
		}

		public override IList<Brand> SupportedBrands
		{
			// A new list is created on every read.
			get { return new ListThreadSafe<Brand>() { Brand.Meltazo }; }
		}

		public override string SupportEmailAddress
		{
			get
			{
				return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.Meltazo, BrandSettingType.SupportEmailAddress) ?? base.SupportEmailAddress;
			}
		}

		public override string SupportWebsiteAddress
		{
			get
			{
				// Only a null result falls back, so an empty website setting in the catalog is
				// passed through as is.
				return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.Meltazo, BrandSettingType.SupportWebSiteAddress) ?? base.SupportWebsiteAddress;
			}
		}

		public override string ApplicationName
		{
			get
			{
				// ToString("G") on a named enum value gives its name, here "Meltazo", matching the
				// label member.
				return ClientAppPrivateLabel.Meltazo.ToString("G");
			}
		}
	}
}
