using System.Runtime.Serialization;

using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts.eCommerce
{
  /// <summary>
  ///   One item to add to an order, by id within its brand
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts")]
  public class AddItemByIdContext : IAddItemByIdContext
  {
    [DataMember]
    public long Id { get; set; }

    [DataMember]
    public Brand Brand { get; set; }

    [DataMember]
    public string CustomerPartNumberForDisplayOnly { get; set; }
  }
}
