using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.DataContractsInterface.User;
using MiviNor.DataContracts.User;

namespace MiviNor.DataContracts.McSubscription
{
    /// <summary>
    /// AddressInfo is listed as a known type because the address member is declared through
    /// IAddressInfo.
    /// </summary>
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
        /// Nullable, so an organisation may carry no industry. OtherIndustry can hold free text in
        /// that case.
        /// </summary>
        [DataMember]
        public short? IndustryId { get; set; }
        [DataMember]
        public string OtherIndustry { get; set; }
        /// <summary>
        /// Null means the employee count was not supplied. It does not mean zero employees.
        /// </summary>
        [DataMember]
        public int? NumberOfEmployees { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}
