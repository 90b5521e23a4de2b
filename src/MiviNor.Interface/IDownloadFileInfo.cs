/*
 * Mutable description of one downloadable file: object name and id, extra text, file path, tool
 * library type and export activity type.
 */
using MiviNor.Enumerations.Shop;
using MiviNor.Enumerations.User;

namespace MiviNor.Interface
{
    public interface IDownloadFileInfo
    {
        string ObjectName { get; set; }
        string AdditionalText { get; set; }
        long ObjectId { get; set; }
        string FilePath { get; set; }
        ToolLibraryType ToolLibraryType { get; set; }
        ToolAssemblyActivityType ExportActivityType { get; set; }
    }
}
