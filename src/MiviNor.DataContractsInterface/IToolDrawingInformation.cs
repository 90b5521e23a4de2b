/*
 * A tool drawing: its drawing type, a unit conversion group id, and lists of dimensions and notes.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContractsInterface
{
    public interface IToolDrawingInformation
    {
        ToolAssemblyDrawingType ToolAssemblyDrawingType { get; set; }
        int UnitConversionGroupId { get; set; }
        List<IToolDimension> ToolDimensions { get; set; }
        List<IToolNote> ToolNotes { get; set; }
    }
}
