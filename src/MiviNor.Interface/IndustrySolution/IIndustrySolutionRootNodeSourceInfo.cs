namespace MiviNor.Interface.IndustrySolution
{
    /// <summary>
    /// Root node of the industry solution tree.
    /// </summary>
    public interface IIndustrySolutionRootNodeSourceInfo : IIndustrySolutionNodeSourceInfo
    {
    }
}
