using System.Runtime.Serialization;

namespace MiviNor.DataContracts.UserAdmin
{
  /// <summary>
  /// Used in UserAdmin search result.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.UserAdmin")]
  public class UserJobInfo
  {
    [DataMember]
    public string UserRole { get; set; }

    [DataMember]
    public string JobTitle { get; set; }

    [DataMember]
    public string JobDescription { get; set; }

    [DataMember]
    public string JobMaterialDescription { get; set; }
  }
}
