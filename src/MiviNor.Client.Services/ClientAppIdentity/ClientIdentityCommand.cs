/*
 * Gives the Command edition its label, one-brand list and display name. The support e-mail comes
 * from the Command brand's catalog setting, with the base value as a fallback. The website address
 * is a fixed literal and does not consult the catalog.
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
	public class ClientIdentityCommand : ClientIdentityBase
	{
		public override ClientAppPrivateLabel PrivateLabel
		{
			get { return ClientAppPrivateLabel.Command; }
		}

		public override IList<Brand> SupportedBrands
		{
			get { return new ListThreadSafe<Brand>() { Brand.Command }; }
		}

		public override string SupportEmailAddress
		{
			get
			{
				var brandCatalog = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();
				// If no catalog service is registered, the ?. operator yields null and the base
				// class address is used instead.
				return brandCatalog?.GetBrandPluginSettingValue(Brand.Command, BrandSettingType.SupportEmailAddress) ?? base.SupportEmailAddress;
			}
		}

		public override string SupportWebsiteAddress
		{
			// This address stays the same even if the brand catalog holds a website setting for
			// Command.
			get { return "http://www.tool-portal.example"; }
		}

		public override string ApplicationName
		{
			get
			{
				return "Command Tools";
			}
		}
	}
}
