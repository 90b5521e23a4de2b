/*
 * Serializable industry entry with a Sequence number, and a flag plus free-text field for an
 * industry given as "other".
 */
using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.User;

namespace MiviNor.DataContracts.User
{
    [DataContract(Namespace = "MiviNor.DataContracts.User")]
    public class IndustryInfo : IIndustryInfo
    {
        [DataMember] public short Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public short Sequence { get; set; }
        [DataMember] public bool IsOtherIndustry { get; set; }
        [DataMember] public string OtherIndustry { get; set; }
    }
}
