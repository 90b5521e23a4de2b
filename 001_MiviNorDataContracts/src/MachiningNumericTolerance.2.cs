using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
  /// <summary>
  /// Low and high tolerance with per-side inclusiveness; every field is nullable.
  /// </summary>
  [DataContract(Namespace = Finals.Namespace)]
  public class MachiningNumericTolerance : IMachiningNumericTolerance
  {
    #region Properties
    [DataMember]
    public decimal? LowTolerance { get; set; }

    [DataMember]
    public decimal? HighTolerance { get; set; }

    [DataMember]
    public bool? IsLowToleranceInclusive { get; set; }

    [DataMember]
    public bool? IsHighToleranceInclusive { get; set; }
    #endregion Properties
  }
}
