using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
  /// <summary>
  /// Null limits mean the range is open on that side; the inclusive flags are also nullable.
  /// </summary>
  [DataContract(Namespace = Finals.Namespace)]
  public class MachiningNumericRange : IMachiningNumericRange
  {
    #region Properties
    [DataMember]
    public decimal? LowRangeLimit { get; set; }

    [DataMember]
    public decimal? HighRangeLimit { get; set; }

    [DataMember]
    public bool? IsLowRangeInclusive { get; set; }

    [DataMember]
    public bool? IsHighRangeInclusive { get; set; }
    #endregion Properties
  }
}
