/*
 * One selectable export file type, identified by an integer code.
 */
namespace MiviNor.DataContractsInterface.ExportJob
{
    public interface IFileTypeOption : System.ICloneable
    {
        int FileType { get; }
        string Name { get; }
        bool IsSelected { get; }
    }
}
