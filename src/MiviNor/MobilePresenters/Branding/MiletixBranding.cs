/*
 * Miletix shows its tile bottom artwork as a centred 27-unit logo instead of as a tile bottom
 * image.
 */
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.MobilePresenters.Branding
{
	public class MiletixBranding : BrandingBase
	{
		public MiletixBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			TileBottomLogoHeight   = 27;
			// A literal path, not built from the folder, pointing at tilebottom.png rather than
			// the tilelogo.png that the base built.
			TileBottomLogo         = "/Icons/FromDesktop/branding/miletix/tilebottom.png";
			TileBottomLogoAlignment  = Alignment.Center;
			TileBottomImageHeight   = 0;
			// Together with height 0, this clears the tile bottom image path that the base built.
			TileBottomImage        = null;
		}
	}
}
