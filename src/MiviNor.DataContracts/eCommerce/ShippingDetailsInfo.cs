/*
 * Empty data contract implementing IShippingDetailsInfo; it serializes with no data members.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.DataContracts.eCommerce
{
    [DataContract(Namespace = "MiviNor.DataContracts.eCommerce")]
    public class ShippingDetailsInfo : IShippingDetailsInfo
    {
    }
}
