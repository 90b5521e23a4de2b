/*
 * An empty data contract; its instances serialize with no members.
 */
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.eCommerce
{
    [DataContract(Namespace = "MiviNor.DataContracts.eCommerce")]
    public class AddressCoreInfo
    {
    }
}
