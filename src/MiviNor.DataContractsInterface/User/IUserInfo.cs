/*
 * Read-only profile of one user: identity and names, company and job title, industry and referral
 * source, primary address, sign-in choices for this machine, consent and marketing choices, and an
 * optional organization id.
 */
using MiviNor.Enumerations.User;
using System;

namespace MiviNor.DataContractsInterface.User
{
    public interface IUserInfo
    {
        long Id { get; }
        UserType UserType { get; }
        string UserName { get; }
        string DisplayName { get; }
        string FirstName { get; }
        string LastName { get; }
        string EmailAddress { get; }
        string CompanyName { get; }
        string JobTitle { get; }
        int ImageId { get; }
        IIndustryInfo Industry { get; }
        IReferralSourceInfo ReferralSource { get; }
        IAddressInfo PrimaryAddress { get; }
        bool RememberMeOnThisMachine { get; }
        bool KeepMeSignedInOnThisMachine { get; }
        DateTime LastLoginOnThisMachineUtc { get; }
        /// <summary>
        /// These two times are nullable, unlike LastLoginOnThisMachineUtc, so a user with no
        /// validation or consent yet reads as null rather than a default date.
        /// </summary>
        DateTime? ValidatedOnUtc { get; }
        DateTime? GdprConsentOnUtc { get; }
        bool OptInToEmailMarketing { get; }
        int? OrganizationId { get; }
    }
}
