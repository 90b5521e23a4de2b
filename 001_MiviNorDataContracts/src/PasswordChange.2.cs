using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
  /// <summary>
  /// Carries both passwords in plain string members.
  /// </summary>
  [DataContract(Namespace = Finals.Namespace)]
  public class PasswordChange : IPasswordChange
  {
    #region Properties
    [DataMember]
    public string CurrentPassword { get; set; }

    [DataMember]
    public string NewPassword { get; set; }
    #endregion Properties
  }
}
