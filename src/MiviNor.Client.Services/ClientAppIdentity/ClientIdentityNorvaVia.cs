/*
 * Provides the NorvaVia edition's label, literal name and single brand. The support e-mail is read
 * from the NorvaVia brand's catalog setting and uses the base class value when the service or the
 * setting is null.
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
	/// Identity of the NorvaVia edition; the website address is left to the base class.
	/// </summary>
	public class ClientIdentityNorvaVia : ClientIdentityBase
	{
		public override ClientAppPrivateLabel PrivateLabel
		{
			get { return ClientAppPrivateLabel.NorvaVia; }
		}

		public override IList<Brand> SupportedBrands
		{
			get { return new ListThreadSafe<Brand>() { Brand.NorvaVia }; }
		}

		public override string SupportEmailAddress
		{
			get
			{
				var brandCatalog = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();
				// If either the service lookup or the setting lookup returns null, the ?? operator
				// returns base.SupportEmailAddress.
				return brandCatalog?.GetBrandPluginSettingValue(Brand.NorvaVia, BrandSettingType.SupportEmailAddress) ?? base.SupportEmailAddress;
			}
		}

		public override string ApplicationName
		{
			get
			{
				return "NorvaVia";
			}
		}
	}
}
