/*
 * Gives the Miletix edition its label, name and one-brand list. Its support e-mail is read from
 * the Miletix brand's catalog settings and falls back to the base value when the catalog service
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
	/// Identity of the Miletix edition; the website address is not overridden and comes from the
	/// base class.
	/// </summary>
	public class ClientIdentityMiletix : ClientIdentityBase
	{
		public override ClientAppPrivateLabel PrivateLabel
		{
			get { return ClientAppPrivateLabel.Miletix; }
		}

		public override IList<Brand> SupportedBrands
		{
			get { return new ListThreadSafe<Brand>() { Brand.Miletix }; }
		}

		public override string SupportEmailAddress
		{
			get
			{
				var brandCatalog = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();
				// The service is resolved from ApplicationObjectsProvider on each read, so
				// registering it later in start-up still takes effect.
				return brandCatalog?.GetBrandPluginSettingValue(Brand.Miletix, BrandSettingType.SupportEmailAddress) ?? base.SupportEmailAddress;
			}
		}

		public override string ApplicationName
		{
			get
			{
				return "Miletix";
			}
		}
	}
}
