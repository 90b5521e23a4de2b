/*
 * Holds one user's profile fields; every setter is private, so the values are fixed by the two
 * constructors. The copying constructor passes the core fields of another IUserInfo to the
 * field-by-field constructor, then copies the sign-in, validation, consent and marketing fields,
 * except the keep-signed-in flag, which comes from its own argument. The field-by-field
 * constructor sets only the core fields. ReferralSource, the sign-in flags and the dates keep
 * their defaults: null, false, DateTime.MinValue and null.
 */
using System;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.User;

namespace MiviNor.Data
{
    /// <summary>
    /// Client-side user information: a copy of the server's user info, or a partial one built
    /// from the authenticated user's fields.
    /// </summary>
    public class UserInfo : IUserInfo
    {
        /// <summary>
        /// info must not be null: the chained call reads info.Id first and would throw a
        /// NullReferenceException.
        /// </summary>
        public UserInfo(IUserInfo info, bool keepMeSignedInOnThisMachine)
            : this(info.Id, info.UserType, info.UserName, info.DisplayName, info.FirstName, info.LastName, info.EmailAddress,
                   info.CompanyName, info.JobTitle, info.Industry, info.PrimaryAddress, info.OrganizationId, info.ImageId)
        {
            ReferralSource = info.ReferralSource;
            RememberMeOnThisMachine = info.RememberMeOnThisMachine;
            // Taken from the argument, not from info, so a copy can change this flag while every
            // other field matches the source.
            KeepMeSignedInOnThisMachine = keepMeSignedInOnThisMachine;
            LastLoginOnThisMachineUtc = info.LastLoginOnThisMachineUtc;
            ValidatedOnUtc = info.ValidatedOnUtc;
            GdprConsentOnUtc = info.GdprConsentOnUtc;
            OptInToEmailMarketing = info.OptInToEmailMarketing;
        }

        /// <summary>
        /// Fields not listed here keep their defaults. For example, LastLoginOnThisMachineUtc stays
        /// DateTime.MinValue and ValidatedOnUtc stays null.
        /// </summary>
        public UserInfo(long id, UserType userType, string userName, string displayName, string firstName, string lastName,
                        string emailAddress, string companyName, string jobTitle, IIndustryInfo industry, IAddressInfo primaryAddress,
                        int? organizationId, int imageId)
        {
            Id = id;
            UserType = userType;
            UserName = userName;
            DisplayName = displayName;
            FirstName = firstName;
            LastName = lastName;
            EmailAddress = emailAddress;
            CompanyName = companyName;
            JobTitle = jobTitle;
            Industry = industry;
            PrimaryAddress = primaryAddress;
            OrganizationId = organizationId;
            ImageId = imageId;
        }

        public long Id { get; private set; }
        public UserType UserType { get; private set; }
        public string UserName { get; private set; }
        public string DisplayName { get; private set; }
        public string FirstName { get; private set; }
        public string LastName { get; private set; }
        public string EmailAddress { get; private set; }
        public string CompanyName { get; private set; }
        public string JobTitle { get; private set; }
        public int ImageId { get; private set; }
        public IIndustryInfo Industry { get; private set; }
        public IReferralSourceInfo ReferralSource { get; private set; }
        public IAddressInfo PrimaryAddress { get; private set; }
        public bool RememberMeOnThisMachine { get; private set; }
        public bool KeepMeSignedInOnThisMachine { get; private set; }
        /// <summary>
        /// Non-nullable, so a partial info built by the field-by-field constructor reports
        /// DateTime.MinValue here rather than no value.
        /// </summary>
        public DateTime LastLoginOnThisMachineUtc { get; private set; }
        public DateTime? ValidatedOnUtc { get; private set; }
        public DateTime? GdprConsentOnUtc { get; private set; }
        public bool OptInToEmailMarketing { get; private set; }
        public int? OrganizationId { get; private set; }
    }
}
