/*
 * One named dimension: its image, CAD and actual values each with a tolerance string, and default
 * Eng and Metric unit strings.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface
{
    public interface IToolDimension
    {
        DimensionName DimensionName { get; set; }
        string ImageFileName { get; set; }
        decimal? CadValue { get; set; }
        string CadTolerance { get; set; }
        decimal? ActualValue { get; set; }
        string ActualTolerance { get; set; }
        string DefaultEngUnits { get; set; }
        string DefaultMetricUnits { get; set; }
    }
}
