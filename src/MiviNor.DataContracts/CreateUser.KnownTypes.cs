using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.User;

namespace MiviNor.DataContracts
{
  /// <summary>
  /// Both interface-typed members need their concrete types declared known to deserialize.
  /// </summary>
  [KnownType(typeof(User.UserInfo))]
  public partial class CreateUser
  {
  }
}
