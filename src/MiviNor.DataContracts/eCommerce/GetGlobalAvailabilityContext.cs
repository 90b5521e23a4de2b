using System.Collections.Generic;
using System.Runtime.Serialization;

using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts.eCommerce
{
  /// <summary>
  ///   Product object ids per brand whose global availability is asked for
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts")]
  public class GetGlobalAvailabilityContext
  {
    [DataMember]
    public bool IsECommerceTestMode { get; set; }

    [DataMember]
    public Dictionary<Brand, List<long>> BrandToObjectIds { get; set; }
  }
}
