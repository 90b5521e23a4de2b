/*
 * Provides the Valvilia edition's label, name and one-brand list, ValviliaCommand. The support
 * e-mail is read from that brand's catalog setting with the base class as fallback. The website is
 * a fixed literal.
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
	/// Identity of the Valvilia edition; only the e-mail address is read from brand settings.
	/// </summary>
	public class ClientIdentityValvilia : ClientIdentityBase
	{
		public override ClientAppPrivateLabel PrivateLabel
		{
			get { return ClientAppPrivateLabel.Valvilia; }
		}

		public override IList<Brand> SupportedBrands
		{
			// The brand is ValviliaCommand, not Valvilia, so catalog settings must be stored under
			// this member for the e-mail lookup to find them.
			get { return new ListThreadSafe<Brand>() { Brand.ValviliaCommand }; }
		}

		public override string SupportEmailAddress
		{
			get
			{
				var brandCatalog = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();
				return brandCatalog?.GetBrandPluginSettingValue(Brand.ValviliaCommand, BrandSettingType.SupportEmailAddress) ?? base.SupportEmailAddress;
			}
		}

		public override string SupportWebsiteAddress
		{
			// No catalog lookup or base fallback is applied here; the value is the same on every
			// read.
			get { return "https://www.tool-portal.example/"; }
		}

		public override string ApplicationName
		{
			get
			{
				return "Valvilia";
			}
		}
	}
}
