using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.DataContracts.eCommerce
{
  /// <summary>
  /// Has no constructor, so values only arrive through deserialization of the private setters.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.eCommerce")]
  public class GlobalAvailability : IGlobalAvailability
  {
    #region Public Members

    [DataMember]
    public bool IsAvailable { get; private set; }

    [DataMember]
    public string Location { get; private set; }

    [DataMember]
    public string Message { get; private set; }

    [DataMember]
    public bool IsPreferred { get; private set; }

    /// <summary>
    /// Null means no quantity is known, which is different from 0.
    /// </summary>
    [DataMember]
    public int? Quantity { get; private set; }

    #endregion Public Members

  }
}
