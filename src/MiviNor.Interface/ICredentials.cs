/*
 * Extends the base credentials with read-only registration and profile data: names, company, job
 * title, industry, primary address, the remember-me choice and the email marketing opt-in.
 */
using MiviNor.DataContractsInterface.User;

namespace MiviNor.Interface
{
    public interface ICredentials : DataContractsInterface.ICredentialsBase
    {
        string FirstName { get; }
        string LastName { get; }
        bool IsRegistering { get; }
        /// <summary>
        /// A nullable long, so a request can carry no source user id.
        /// </summary>
        long? UpgradingFromUserId { get; }
        bool RememberMe { get; }
        string CompanyName { get; }
        string JobTitle { get; }
        IIndustryInfo Industry { get; }
        IAddressInfo PrimaryAddress { get; }
        bool OptInToEmailMarketing { get;}
    }
}
