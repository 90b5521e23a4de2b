/*
 * Gives the Meltazo brand black description text on a (211, 211, 211) description background. The
 * description bottom brush stays null, as the base leaves it.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class MeltazoBranding : BrandingBase
	{
		public MeltazoBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			FeaturesBorderMargin = new System.Windows.Thickness( 10, 0, 0, 0 );
			DescriptionTextColor = Color.FromRgb( 0, 0, 0 );
			DescriptionBackgroundBrush = new SolidColor( Color.FromRgb( 211, 211, 211 ) );
			AdditionalInit();
		}
	}
}
