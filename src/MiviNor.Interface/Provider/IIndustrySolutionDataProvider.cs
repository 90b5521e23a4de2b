namespace MiviNor.Interface.Provider
{
	using System.Collections.Generic;
	using Enumerations.Enum;
	using IndustrySolution;

	/// <summary>
	/// Provides industry solution data.
	/// </summary>
	public interface IIndustrySolutionDataProvider : IDataServiceProvider
	{
		/// <summary>
		/// Gets the child nodes of an industry solution node.
		/// </summary>
		/// <param name="industrySolutionSourceInfo">The industry solution node.</param>
		/// <param name="brand">The brand.</param>
		/// <returns>The child nodes.</returns>
		IList<IIndustrySolutionSourceInfo> GetIndustrySolutionNodes(IIndustrySolutionSourceInfo industrySolutionSourceInfo, Brand brand = default(Brand));

		/// <summary>
		/// Gets the industry solution root node.
		/// </summary>
		/// <param name="brand">The brand.</param>
		/// <returns>The root node.</returns>
		IIndustrySolutionRootNodeSourceInfo GetIndustrySolutionRootNode(Brand brand = default(Brand));

		/// <summary>
		/// Lists the template jobs of a node.
		/// </summary>
		/// <param name="nodeId">The node id.</param>
		/// <returns>The template jobs.</returns>
		List<IJob> ListTemplateJobs(long nodeId);
	}
}
