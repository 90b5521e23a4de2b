/*
 * Builds one brand's global-availability row from an IGlobalAvailability snapshot. The constructor
 * copies the flags and picks the display text once. The preferred icon and the tooltip are worked
 * out again on each read, from the brand's branding entry and from its catalog plugin setting.
 */
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Enumerations.Enum;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface.eCommerce;
using System.Linq;
using MiviNor.Enumerations.Data;

namespace MiviNor.Client.Infrastructure.View_Models.Availability
{
	public class GlobalAvailabilityItemViewModel : ViewModelBase
	{
		public readonly Brand Brand;
		public bool IsAvailable { get; }
		public bool IsPreferred { get; }
		public ImageSource PreferredToolProgramIcon 
		{
			get
			{
				// If no brand in the branding list matches, the null-conditional yields null, and
				// the check below then returns no icon.
				var image = ClientBranding.Instance.Brands.FirstOrDefault(b=>b.Brand==Brand)?.PreferredItemIconImageName;
				if (image.IsNullOrEmptyOrWhiteSpace())
					return null;
				else 
					return new BitmapImage(new System.Uri($"pack://application:8/MiviNorClientImageResources;component/{image}"));
			}
		}
		public string DisplayText { get; }
		public string OrderNumber { get; }
		public string PreferredStatusToolTip { get 
				 {
					// The catalog service is resolved on every read, so the tooltip follows the
					// current availability setting for the brand.
					return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>().GetBrandPluginSettingValue(this.Brand, BrandSettingType.Availability);
				 } }
		public GlobalAvailabilityItemViewModel(IGlobalAvailability globalAvailability, Brand brand, string orderNumber)
		{
			IsAvailable = globalAvailability.IsAvailable;
			IsPreferred = globalAvailability.IsPreferred;
			Brand = brand;
			OrderNumber = orderNumber;
			// With a location, a known quantity wins: a quantity of 5 shows "(5)". Otherwise the
			// available or not-available resource text is used. Without a location, the snapshot's
			// message is shown as is.
			if (globalAvailability.Location != null)
			{
				DisplayText = globalAvailability.Quantity != null ? $"({globalAvailability.Quantity})" : globalAvailability.IsAvailable 
					? Resource.GlobalAvailabilityAvailable 
					: Resource.GlobalAvailabilityNotAvailable;
			}
			else
			{
				DisplayText = globalAvailability.Message;
			}
		}
	}
}
