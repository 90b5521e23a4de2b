/*
 * Horizontal alignment choices, used by IBranding for the tile bottom logo.
 */
namespace MiviNor.MobilePresenters.Branding
{
	public enum Alignment
	{
		Left,
		Center,
		Right
	}
}
