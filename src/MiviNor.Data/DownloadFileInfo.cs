/*
 * Mutable download descriptions: the base type names one object with its path, library type and
 * export activity, and the derived type adds a list of object ids for several files.
 */
using MiviNor.Enumerations.Shop;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class DownloadFileInfo : IDownloadFileInfo
    {
        public string ObjectName { get; set; }
        public string AdditionalText { get; set; }
        public long ObjectId { get; set; }
        public string FilePath { get; set; }
        public ToolLibraryType ToolLibraryType { get; set; }
        public ToolAssemblyActivityType ExportActivityType { get; set; }
    }

    public class DownloadMultipleFilesInfo : DownloadFileInfo, IDownloadMultipleFilesInfo
    {
        public System.Collections.Generic.IList<long> ObjectIds { get; set; }
    }
}
