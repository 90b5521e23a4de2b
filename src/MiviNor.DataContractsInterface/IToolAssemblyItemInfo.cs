/*
 * Empty interface used as the element type of ToolAssemblyItemInfos.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IToolAssemblyItemInfo
    {
    }
}
