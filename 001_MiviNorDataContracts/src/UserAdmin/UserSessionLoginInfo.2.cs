using System;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.UserAdmin
{
  [DataContract(Namespace = "MiviNor.DataContracts.UserAdmin")]
  public class UserSessionLoginInfo
  {
    [DataMember]
    public int NumSessionsLast30Days { get; set; }

    /// <summary>
    /// This value and RegisteredPst are Pst times. Comparing them with LastLoginUtc values needs a
    /// time zone conversion.
    /// </summary>
    [DataMember]
    public DateTime LastLoginPst { get; set; }

    [DataMember]
    public DateTime RegisteredPst { get; set; }
  }
}
