/*
 * Low and high tolerances with flags for whether each end is inclusive; every member is nullable.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IMachiningNumericTolerance
    {
        decimal? LowTolerance { get; set; }
        decimal? HighTolerance { get; set; }
        bool? IsLowToleranceInclusive { get; set; }
        bool? IsHighToleranceInclusive { get; set; }
    }
}
