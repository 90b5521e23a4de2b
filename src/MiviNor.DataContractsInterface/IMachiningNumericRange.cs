/*
 * Low and high range limits, each nullable, with nullable flags for whether each end is inclusive.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IMachiningNumericRange
    {
        decimal? LowRangeLimit { get; set; }
        decimal? HighRangeLimit { get; set; }
        bool? IsLowRangeInclusive { get; set; }
        bool? IsHighRangeInclusive { get; set; }

    }
}
