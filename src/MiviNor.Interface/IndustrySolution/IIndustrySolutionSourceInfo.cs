using MiviNor.Enumerations.Enum;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.IndustrySolution;

namespace MiviNor.Interface.IndustrySolution
{
	/// <summary>
	/// Interface that represents the source information of tools.
	/// </summary>
	public interface IIndustrySolutionSourceInfo : ISourceInfo
    {
        /// <summary>
        /// Tree node this source entry represents.
        /// </summary>
        IIndustrySolutionTreeNode IndustrySolutionTreeNode { get; }
        string ImageName { get; }
        string Description { get; }
        Brand Brand { get; }
        /// <summary>
        /// Disabled entries are still listed but not selectable.
        /// </summary>
        bool IsEnabled { get; }
    }
}
