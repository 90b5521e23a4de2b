/*
 * Declares an export model contract that holds a settable set of export options.
 */
namespace MiviNor.Data.Export
{
    public interface IExportModel
    {
        ExportOptions Options { get; set; }
    }
}
