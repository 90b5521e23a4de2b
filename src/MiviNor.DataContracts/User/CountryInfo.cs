/*
 * Serializable country entry with a short id, name and code, plus two flags about EU membership
 * and extra data for VAT validation.
 */
using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.User;

namespace MiviNor.DataContracts.User
{
    [DataContract(Namespace = "MiviNor.DataContracts.User")]
    public class CountryInfo : ICountryInfo
    {
        [DataMember] public short Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Code { get; set; }
        [DataMember] public bool IsCountryInEU { get; set; }
        [DataMember] public bool IsAdditionalInfoRequiredForVatValidation { get; set; }
    }
}
