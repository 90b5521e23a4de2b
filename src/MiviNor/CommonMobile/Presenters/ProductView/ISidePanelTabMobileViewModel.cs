/*
 * Display data for a side panel tab: title, icon and badge text.
 */
namespace MiviNor.CommonMobile.Presenters.ProductView
{
	public interface ISidePanelTabMobileViewModel
	{
		string Title { get; }
		string Icon { get; }
		string Badge { get; }
	}
}
