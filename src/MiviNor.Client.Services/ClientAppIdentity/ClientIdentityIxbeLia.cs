/*
 * Supplies the IxbeLia edition's label, name and one-brand list. Only the support e-mail is looked
 * up, in the IXBELIA_MappforCreators brand settings, falling back to the base value when the
 * catalog or the setting is null.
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
	/// Identity of the IxbeLia edition; its brand is IXBELIA_MappforCreators, and the website
	/// address comes from the base class.
	/// </summary>
	public class ClientIdentityIxbeLia : ClientIdentityBase
	{
		public override ClientAppPrivateLabel PrivateLabel
		{
			get { return ClientAppPrivateLabel.IxbeLia; }
		}

		public override IList<Brand> SupportedBrands
		{
			get { return new ListThreadSafe<Brand>() { Brand.IXBELIA_MappforCreators }; }
		}

		public override string SupportEmailAddress
		{
			get
			{
				var brandCatalog = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();
				// The setting is fetched on each read without caching, so changes in the catalog
				// show up the next time the property is read.
				return brandCatalog?.GetBrandPluginSettingValue(Brand.IXBELIA_MappforCreators, BrandSettingType.SupportEmailAddress) ?? base.SupportEmailAddress;
			}
		}

		public override string ApplicationName
		{
			get
			{
				return "IxbeLia";
			}
		}
	}
}
