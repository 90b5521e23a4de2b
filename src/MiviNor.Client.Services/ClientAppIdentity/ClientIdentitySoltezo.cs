/*
 * Sets one private label's brand and display name and reads the support email from that brand's
 * plugin setting, falling back to the base default. The website, icon and other members come from
 * the base class.
 */
using System.Collections.Generic;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Common.Core;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.User;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Data;

namespace MiviNor.Client.Services.ClientAppIdentity
{
	/// <summary>
	/// Identity for the Soltezo label, which supports only the Soltezo brand.
	/// </summary>
	public class ClientIdentitySoltezo : ClientIdentityBase
	{
		public override ClientAppPrivateLabel PrivateLabel { get { return ClientAppPrivateLabel.Soltezo; } }
		public override IList<Brand> SupportedBrands { get { return new ListThreadSafe<Brand> { Brand.Soltezo }; } }
		/// <summary>
		/// A null from either the service lookup or the setting falls through to the base address.
		/// </summary>
		public override string SupportEmailAddress { get { return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>()?.GetBrandPluginSettingValue(Brand.Soltezo, BrandSettingType.SupportEmail) ?? base.SupportEmailAddress; } }
		public override string ApplicationName { get { return "Soltezo"; } }
	}
}
