/*
 * Organization record with identity, address, contact, industry, size and an active flag. The
 * KnownType attribute lets AddressInfo travel through the IAddressInfo member.
 */
using MiviNor.DataContracts.User;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.DataContractsInterface.User;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
    [KnownType(typeof(AddressInfo))]
    public class OrganizationInfo : IOrganizationInfo
    {
        [DataMember]
        public int OrganizationId { get; set; }

        [DataMember]
        public string OrganizationName { get; set; }

        [DataMember]
        public IAddressInfo AddressInfo { get; set; }

        [DataMember]
        public string EmailAddress { get; set; }
        
        [DataMember]
        public string IpAddress { get; set; }
        
        /// <summary>
        /// IndustryId and NumberOfEmployees are nullable, so either can be unset and arrive as
        /// null.
        /// </summary>
        [DataMember]
        public short? IndustryId { get; set; }
        
        [DataMember]
        public string OtherIndustry { get; set; }
        
        [DataMember]
        public int? NumberOfEmployees { get; set; }
        
        /// <summary>
        /// Non-nullable, so a payload without this member deserializes as false.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; }
    }
}
