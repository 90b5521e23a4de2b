using MiviNor.DataContractsInterface.IndustrySolution;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface.IndustrySolution;

namespace MiviNor.Data.IndustrySolution
{
    /// <summary>
    /// the Source Info for leaf node
    /// It has zero child node
    /// </summary>
    public class IndustrySolutionLeafNodeSourceInfo : IndustrySolutionNodeSourceInfo, IIndustrySolutionLeafNodeSourceInfo
    {
        /// <summary>
        /// Adds no behaviour; the type only marks leaf nodes.
        /// </summary>
        public IndustrySolutionLeafNodeSourceInfo(IIndustrySolutionTreeNode industrySolutionTreeNode, string imageName, Brand brand)
            : base(industrySolutionTreeNode, imageName, brand)
        {
        }
    }
}
