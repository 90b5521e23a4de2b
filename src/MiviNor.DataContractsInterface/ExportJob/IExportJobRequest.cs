/*
 * Marker interface with no members; implementers take on no obligations.
 */
namespace MiviNor.DataContractsInterface.ExportJob
{
    public interface IExportJobRequest
    {
    }
}
