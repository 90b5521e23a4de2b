/*
 * Extends basic material info with brand, sequence number, description and hardness limits.
 */
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContractsInterface
{
    public interface IMaterialDescription : IMaterialBasicInformation
    {
        Brand Brand { get; set; }
        int SequenceNumber { get; set; }
        string Description { get; set; }
        /// <summary>
        /// HB and HRC bounds are nullable, and each pair comes with its own RangeInclusive setting.
        /// </summary>
        decimal? HBLowLimit { get; set; }
        decimal? HBHighLimit { get; set; }
        RangeInclusive HBRangeInclusive { get; set; }
        decimal? HRCLowLimit { get; set; }
        decimal? HRCHighLimit { get; set; }
        RangeInclusive HRCRangeInclusive { get; set; }
    }
}
