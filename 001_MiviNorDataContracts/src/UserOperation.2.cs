using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts
{
  /// <summary>
  /// Wraps the outcome of a user operation.
  /// </summary>
  [DataContract(Namespace = Finals.Namespace)]
  public class UserOperation: IUserOperation
  {
    #region Properties
    [DataMember]
    public UserOperationResult UserOperationResult { get; set; }

    #endregion Properties
  }
}
