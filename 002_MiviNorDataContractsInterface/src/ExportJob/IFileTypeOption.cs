namespace MiviNor.DataContractsInterface.ExportJob
{
    /// <summary>
    /// A file type the export can produce, identified by an integer code.
    /// </summary>
    public interface IFileTypeOption
    {
        int FileType { get; }
        string Name { get; }
        bool IsSelected { get; }
    }
}
