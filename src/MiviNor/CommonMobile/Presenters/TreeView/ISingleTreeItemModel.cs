/*
 * Bindable data for one tree item: the wrapped model, title, bold flag, image, two overlay images,
 * child count, enabled and selected state, branding, and a click action.
 */
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.MobilePresenters.Branding;

namespace MiviNor.CommonMobile.Presenters.TreeView
{
	public interface ISingleTreeItemModel
	{
		object Model { get; }
		string Title { get; }
		bool IsBold { get; }
		string Image { get; }
		MiviNor.MobilePresenters.Presenters.TreeView.Models.OverlayImage OverlayImage1 { get; }
		MiviNor.MobilePresenters.Presenters.TreeView.Models.OverlayImage OverlayImage2 { get; }
		long ChildrenCount { get; }
		bool Enabled { get; }
		bool IsSelected { get; }
		void Click();
		IBranding Branding { get; }
	}
}
