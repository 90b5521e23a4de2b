/*
 * Extends object file information with a settable TwoDDrawingType.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface
{
    public interface IObjectFileInformationExt : IObjectFileInformation
    {
        TwoDDrawingType DrawingType { get; set; }
    }
}
