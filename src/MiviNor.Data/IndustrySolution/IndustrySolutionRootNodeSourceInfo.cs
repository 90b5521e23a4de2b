/*
 * Marks the top of the industry-solution tree: it reports itself as the root page and displays a
 * localized label for it instead of the node's own name.
 */
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.DataContractsInterface.IndustrySolution;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface.IndustrySolution;

namespace MiviNor.Data.IndustrySolution
{

    /// <summary>
    /// the Source Info for root node
    /// </summary>
    public class IndustrySolutionRootNodeSourceInfo : IndustrySolutionNodeSourceInfo, IIndustrySolutionRootNodeSourceInfo
    {
        /// <summary>
        /// Returning true here is what tells navigation code that this node is the root page,
        /// unlike the base class.
        /// </summary>
        public override bool IsRootPage
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Initial a new IndustrySolutionRootNodeSourceInfo object;
        /// </summary>
        /// <param name="industrySolutionTreeNode">The root node</param>
        public IndustrySolutionRootNodeSourceInfo(IIndustrySolutionTreeNode industrySolutionTreeNode, string imageName, Brand brand)
            : base(industrySolutionTreeNode, imageName, brand)
        {
        }

        /// <summary>
        /// The root is always shown with the localized search-tools label, whatever its tree node's
        /// NodeName is.
        /// </summary>
        public override string ToString()
        {
            return LocalizedResources.Get(LocalizedResources.Tags.SearchTools);
        }
    }
}
