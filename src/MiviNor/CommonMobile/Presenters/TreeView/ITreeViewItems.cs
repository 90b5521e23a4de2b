/*
 * Exposes the list of items a tree view shows.
 */
using System.Collections.Generic;

namespace MiviNor.CommonMobile.Presenters.TreeView
{
	public interface ITreeViewItems
	{
		IList<ISingleTreeItemModel> Items { get; }
	}
}
