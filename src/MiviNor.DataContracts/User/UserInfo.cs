/*
 * Serializable profile of one user, covering identity and names, company and job, and industry and
 * primary address as interface-typed objects. It also holds per-machine sign-in flags and UTC
 * timestamps for validation and consent. The KnownType entries name AddressInfo and IndustryInfo
 * as the concrete types for those interface members.
 */
using System;

using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.User;

using MiviNor.Enumerations.User;

namespace MiviNor.DataContracts.User
{
    [DataContract(Namespace = "MiviNor.DataContracts.User")]
    [KnownType(typeof(AddressInfo))]
    [KnownType(typeof(IndustryInfo))]
    public class UserInfo : IUserInfo
    {
        /// <summary>
        /// UserType travels as a short here. The public property only casts, so a deserialized
        /// value with no UserType member passes through unchanged.
        /// </summary>
        [DataMember] private short _userType;

        [DataMember] public long Id { get; set; }

        public UserType UserType
        {
            get => (UserType)_userType;
            set => _userType = (short)value;
        }

        [DataMember] public string UserName { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string FirstName { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public string EmailAddress { get; set; }
        [DataMember] public string CompanyName { get; set; }
        [DataMember] public string JobTitle { get; set; }
        [DataMember] public IIndustryInfo Industry { get; set; }
        [DataMember] public IAddressInfo PrimaryAddress { get; set; }
        [DataMember] public bool RememberMeOnThisMachine { get; set; }
        [DataMember] public bool KeepMeSignedInOnThisMachine { get; set; }
        /// <summary>
        /// Non-nullable, unlike the other timestamps, so an unset value is DateTime.MinValue rather
        /// than null.
        /// </summary>
        [DataMember] public DateTime LastLoginOnThisMachineUtc { get; set; }
        [DataMember] public DateTime? ValidatedOnUtc { get; set; }
        [DataMember] public int ImageId { get; set; }
        [DataMember] public IReferralSourceInfo ReferralSource { get; set; }
        [DataMember] public DateTime? GdprConsentOnUtc { get; set; }
        [DataMember] public bool OptInToEmailMarketing { get; set; }
        [DataMember] public int? OrganizationId { get; set; }
    }
}
