/*
 * Corners at which an overlay image may be placed.
 */
namespace MiviNor.CommonMobile.Presenters.TreeView
{
	public enum OverlayImageAlignment
	{
		TopRight,
		TopLeft,
		BottomRight
	}
}
