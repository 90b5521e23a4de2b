/*
 * Serializable state or region entry. CountryId pairs with CountryInfo.Id, and both are short.
 */
using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.User;

namespace MiviNor.DataContracts.User
{
    [DataContract(Namespace = "MiviNor.DataContracts.User")]
    public class StateRegionInfo : IStateRegionInfo
    {
        [DataMember] public short Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public short CountryId { get; set; }
        [DataMember] public string Code { get; set; }
    }
}
