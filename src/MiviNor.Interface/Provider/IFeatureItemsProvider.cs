namespace MiviNor.Interface.Provider
{
	using System.Collections.Generic;
	using ApplicationData;

	/// <summary>
	/// Provides the items of a feature node.
	/// </summary>
	public interface IFeatureItemsProvider
	{
		/// <summary>
		/// Gets the feature items.
		/// </summary>
		/// <param name="iFeatureItemsNodeSourceInfo">The feature items node source info.</param>
		/// <param name="session">The session.</param>
		/// <returns>The tool source infos of the feature items.</returns>
		IEnumerable<IToolsSourceInfo> GetFeatureItems(IFeatureItemsNodeSourceInfo iFeatureItemsNodeSourceInfo, ISession session);
	}
}
