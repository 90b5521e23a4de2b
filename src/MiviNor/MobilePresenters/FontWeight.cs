/*
 * Text weight flags; Normal is zero and Bold is one.
 */
namespace MiviNor.MobilePresenters
{
	[System.Flags]
	public enum FontWeight
	{
		Normal,
		Bold
	}
}
