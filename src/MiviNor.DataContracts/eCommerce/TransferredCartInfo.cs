/*
 * Data contract carrying a recipient email address and message for a transferred cart, exposed
 * through ITransferredCartInfo.
 */
using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.DataContracts.eCommerce
{
  [DataContract(Namespace = "MiviNor.DataContracts.eCommerce")]
  public class TransferredCartInfo : ITransferredCartInfo
  {
    [DataMember]
    public string ToEmailAddress { get; set; }

    [DataMember]
    public string Message { get; set; }

  }
}
