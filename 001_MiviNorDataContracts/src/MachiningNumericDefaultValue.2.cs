using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
  /// <summary>
  /// Null means no default value.
  /// </summary>
  [DataContract(Namespace = Finals.Namespace)]
  public class MachiningNumericDefaultValue : IMachiningNumericDefaultValue
  {
    #region Properties
    [DataMember]
    public decimal? Value { get; set; }
    #endregion Properties
  }
}
