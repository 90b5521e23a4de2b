/*
 * Describes a workgroup by id, name, company name and description, together with its members.
 * KnownType lets the interface-typed member list carry WorkgroupMemberInfo.
 */
using MiviNor.DataContractsInterface;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(WorkgroupMemberInfo))]
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class WorkgroupInfo : IWorkgroupInfo
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string WorkgroupName { get; set; }

        [DataMember]
        public string CompanyName { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public List<IWorkgroupMemberInfo> Members { get; set; }
    }
}
