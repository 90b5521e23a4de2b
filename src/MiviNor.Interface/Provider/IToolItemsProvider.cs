namespace MiviNor.Interface.Provider
{
	using System.Collections.Generic;
	using ApplicationData;
	using DataContractsInterface;
	using Enumerations.Enum;
	using ProductTree;

	/// <summary>
	/// Provides tool items of the product tree.
	/// </summary>
	public interface IToolItemsProvider : IDataServiceProvider
	{
		/// <summary>
		/// Gets the tool items of a tree node.
		/// </summary>
		/// <param name="iTreeItemsNodeSourceInfo">The tree items node source info.</param>
		/// <param name="alternativeName">The alternative name.</param>
		/// <param name="session">The session.</param>
		/// <returns>The tool source infos and grouped filters.</returns>
		IToolsSourceInfoAndGroupedFilters GetToolItems(ITreeItemsNodeSourceInfo iTreeItemsNodeSourceInfo, string alternativeName, ISession session);

		/// <summary>
		/// Populates the history for a tool item.
		/// </summary>
		/// <param name="nodeId">The node id.</param>
		/// <param name="toolItem">The tool item.</param>
		/// <param name="skipIfTheOnlyChild">Whether to skip a node that is the only child.</param>
		/// <param name="toolSourceInfoAdditionalInfo">The additional tool source info.</param>
		/// <param name="getSecondaryRootNode">Whether to get the secondary root node.</param>
		/// <returns>The history pages.</returns>
		IList<IHistoryPage> PopulateHistoryForToolItem(IBrandedNodeId nodeId, IToolItem toolItem, bool skipIfTheOnlyChild = true, IToolSourceInfoAdditionalInfo toolSourceInfoAdditionalInfo = null, bool getSecondaryRootNode = false);

		/// <summary>
		/// Gets the leaf node tool source info.
		/// </summary>
		/// <param name="nodeId">The node id.</param>
		/// <param name="isForCustomTool">Whether it is for a custom tool.</param>
		/// <returns>The leaf source info.</returns>
		ITreeItemsLeafSourceInfo GetLeafNodeToolSourceInfo(IBrandedNodeId nodeId, bool isForCustomTool);

		/// <summary>
		/// Finds the tree node id by name.
		/// </summary>
		/// <param name="toolSourceInfo">The tool source info.</param>
		/// <returns>The node id, if found.</returns>
		long? FindTreeNodeIdByName(IToolsSourceInfo toolSourceInfo);

		/// <summary>
		/// Finds the tree node id by unique name.
		/// </summary>
		/// <param name="toolSourceInfo">The tool source info.</param>
		/// <returns>The node id, if found.</returns>
		long? FindTreeNodeIdByUniqueName(IToolsSourceInfo toolSourceInfo);

		/// <summary>
		/// Determines whether a tree item is new.
		/// </summary>
		/// <param name="brand">The brand.</param>
		/// <param name="nodeId">The node id.</param>
		/// <returns><c>true</c> if the tree item is new; otherwise, <c>false</c>.</returns>
		bool IsTreeItemNew(Brand brand, long nodeId);

		/// <summary>
		/// Determines whether a tool item is preferred.
		/// </summary>
		/// <param name="brand">The brand.</param>
		/// <param name="objectId">The object id.</param>
		/// <param name="preferredItemLocations">The preferred item locations.</param>
		/// <returns><c>true</c> if the tool item is preferred; otherwise, <c>false</c>.</returns>
		bool IsToolItemPreferred(Brand brand, long objectId, ref List<IPreferredItemLocation> preferredItemLocations);

		/// <summary>
		/// Changes the brands.
		/// </summary>
		/// <param name="brands">The brands.</param>
		void ChangeBrands(IList<Brand> brands);

		/// <summary>
		/// Gets the parent node ids of a tool item.
		/// </summary>
		/// <param name="toolItemObjectId">The tool item object id.</param>
		/// <param name="brand">The brand.</param>
		/// <returns>The parent node ids.</returns>
		IList<long> GetParentNodeIds(long toolItemObjectId, Brand brand);

		/// <summary>
		/// Gets the customer part numbers for display only.
		/// </summary>
		/// <param name="objectIds">The object ids.</param>
		/// <returns>The customer part numbers.</returns>
		ICustomerPartNumbersForDisplayOnly GetCustomerPartNumbersForDisplayOnly(List<long> objectIds);
	}
}
