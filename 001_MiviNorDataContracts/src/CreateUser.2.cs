using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.User;

namespace MiviNor.DataContracts
{
  /// <summary>
  /// Both interface-typed members need their concrete types declared known to deserialize.
  /// </summary>
  [DataContract(Namespace = Finals.Namespace), KnownType(typeof(User.UserInfo)), KnownType(typeof(QueryContextFields))]
  public class CreateUser : ICreateUser
  {
    #region Properties
    [DataMember]
    public IQueryContextFields QueryContext { get; set; }

    [DataMember]
    public IUserInfo UserInformation { get; set; }

    [DataMember]
    public string UserPassword { get; set; }
    #endregion Properties
  }
}
