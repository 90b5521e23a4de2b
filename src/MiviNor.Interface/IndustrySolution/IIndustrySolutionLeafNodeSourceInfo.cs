namespace MiviNor.Interface.IndustrySolution
{
    /// <summary>
    /// Leaf of the industry solution tree.
    /// </summary>
    public interface IIndustrySolutionLeafNodeSourceInfo : IIndustrySolutionNodeSourceInfo
    {
    }
}
