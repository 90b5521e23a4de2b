/*
 * Carries one named tool parameter value along with its author.
 */
namespace MiviNor.DataContractsInterface.CustomSolution
{
    public interface ICustomToolVcDataInfo
    {
        string ToolParameterName { get; set; }
        string ToolParameterValue { get; set; }
        string Author { get; set; }
    }
}
