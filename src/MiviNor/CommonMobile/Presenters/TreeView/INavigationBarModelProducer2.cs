/*
 * Builds navigation bar models from a navigation pointer, optionally with the current history
 * page, or from a whole navigation history.
 */
using MiviNor.CommonMobile.Models;
using MiviNor.Interface;

namespace MiviNor.CommonMobile.Presenters.TreeView
{
	public interface INavigationBarModelProducer2
	{
		NavigationBarModel GenerateNavigation(INavigationPointer navigationPointer, IHistoryPage currentHistoryPage);
		NavigationBarModel GenerateNavigation(INavigationPointer navigationPointer);
		NavigationBarModel CreateNavigationBarModelFromDal(IHistory<IHistoryPage> navigationHistory);
	}
}
