using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.User
{
    /// <summary>
    /// Drop-down list options for the User Profile page.
    /// </summary>
    public interface IUserProfileOptions
    {
        /// <summary>
        /// Referral Sources such as Internet Search, Customer, Dealer, Magazine, LinkedIn, etc.
        /// </summary>
        List<IReferralSourceInfo> ReferralSources { get; }

        /// <summary>
        /// Industries such as Automotive, Commercial, Defense, etc.
        /// </summary>
        List<IIndustryInfo> Industries { get; }

        /// <summary>
        /// Countries
        /// </summary>
        List<ICountryInfo> Countries { get; }

        /// <summary>
        /// States
        /// </summary>
        List<IStateRegionInfo> States { get; }
    }
}
