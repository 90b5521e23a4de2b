/*
 * Data contract describing a user: id, name and contact fields, address, industry, job count,
 * organization and user type ids, plus a nested UserAdminDataOverviewInfo. The nullable
 * IndustryId, OrganizationId and UserTypeId can be absent, while UserId and JobCount read 0 when
 * never set. Members have no Order, so they serialize alphabetically.
 */
namespace MiviNor.DataContracts.UserAdmin
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts.UserAdmin")]
    public class UserFound
    {
        [DataMember]
        public long UserId { get; set; }
        [DataMember]
        public string EmailAddress { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string DisplayName { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string JobTitle { get; set; }

        [DataMember]
        public string StreetAddress { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string Country { get; set; }

        [DataMember]
        public string StateRegion { get; set; }

        [DataMember]
        public string Zip { get; set; }

        [DataMember]
        public string PhoneNumber { get; set; }

        [DataMember]
        public string FaxNumber { get; set; }

        [DataMember]
        public short? IndustryId { get; set; }

        [DataMember]
        public string OtherIndustry { get; set; }

        /// <summary>
        /// Carries the whole nested overview graph. When it is null, the serializer writes a nil
        /// element by default.
        /// </summary>
        [DataMember]
        public UserAdminDataOverviewInfo OverviewInfo { get; set; }
        
        [DataMember]
        public int JobCount { get; set; }

        [DataMember]
        public int? OrganizationId { get; set; }

        [DataMember]
        public short? UserTypeId { get; set; }
    }
}
