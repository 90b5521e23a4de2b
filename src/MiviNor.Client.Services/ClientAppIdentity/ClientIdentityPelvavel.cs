/*
 * Identifies the Pelvavel edition, whose label and name differ from its brand. The support e-mail
 * is looked up in the Pelvavel_CutPointPro brand settings, and the base class supplies the value
 * when that lookup is null.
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
	/// Identity of the Pelvavel edition, backed by Pelvavel_CutPointPro; the website address comes
	/// from the base class.
	/// </summary>
	public class ClientIdentityPelvavel : ClientIdentityBase
	{
		public override ClientAppPrivateLabel PrivateLabel
		{
			get { return ClientAppPrivateLabel.Pelvavel; }
		}

		public override IList<Brand> SupportedBrands
		{
			get { return new ListThreadSafe<Brand>() { Brand.Pelvavel_CutPointPro }; }
		}

		public override string SupportEmailAddress
		{
			get
			{
				var brandCatalog = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();
				// The query must use Pelvavel_CutPointPro, the brand in SupportedBrands, not the
				// label; a brand missing from the catalog would yield null and the base address.
				return brandCatalog?.GetBrandPluginSettingValue(Brand.Pelvavel_CutPointPro, BrandSettingType.SupportEmailAddress) ?? base.SupportEmailAddress;
			}
		}

		public override string ApplicationName
		{
			get
			{
				return "Pelvavel";
			}
		}
	}
}
