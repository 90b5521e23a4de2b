namespace MiviNor.Interface.IndustrySolution
{
    /// <summary>
    /// Node of the industry solution tree.
    /// </summary>
    public interface IIndustrySolutionNodeSourceInfo : IIndustrySolutionSourceInfo
    {
    }
}
