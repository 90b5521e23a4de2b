using System;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.UserAdmin
{
  /// <summary>
  /// Used in UserAdmin search result.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.UserAdmin")]
  public class UserClientAppPrivateLabelInfo
  {
    [DataMember]
    public string ClientAppPrivateLabel { get; set; }

    [DataMember]
    public string CompatibilityVersion { get; set; }

    [DataMember]
    public string ClientAppPrivateLabelDescription { get; set; }

    /// <summary>
    /// The Pst suffix differs from the Utc times in sibling types, so times from the two must be
    /// converted before they are compared.
    /// </summary>
    [DataMember]
    public DateTime LastLoginPst { get; set; }
  }
}
