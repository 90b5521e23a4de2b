/*
 * Metadata of a tool image: type, category, view type, unit system, and the same kind of unit
 * conversion group id as drawings use.
 */
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContractsInterface
{
    public interface IToolImageMetadataInfo
    {
        ToolImageType ToolImageType { get; set; }
        ToolImageCategory ImageCategory { get; set; }
        ToolImageViewType ViewType { get; set; }
        Units UnitSystem { get; set; }
        int UnitConversionGroupId { get; set; }
    }
}
