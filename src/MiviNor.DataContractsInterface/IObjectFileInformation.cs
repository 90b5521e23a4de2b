/*
 * One file of an object: id, read-only name, file type, model complexity and dimension.
 */
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContractsInterface
{
    public interface IObjectFileInformation
    {
        int FileId { get; set; }
        string FileName { get; }
        FileType FileType { get; set; }
        ModelComplexity ModelComplexity { get; set; }
        ModelDimension ModelDimension { get; set; }
    }
}
