/*
 * Holds the option lists for a user profile: industries, countries, states and referral sources.
 * Each is held by interface, with concrete known types declared for the first three.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.User;

namespace MiviNor.DataContracts.User
{
    [DataContract(Namespace = "MiviNor.DataContracts.User")]
    [KnownType(typeof(IndustryInfo))]
    [KnownType(typeof(CountryInfo))]
    [KnownType(typeof(StateRegionInfo))]
    public class UserProfileOptions : IUserProfileOptions
    {
        [DataMember] public List<IIndustryInfo> Industries { get; set; }
        [DataMember] public List<ICountryInfo> Countries { get; set; }
        [DataMember] public List<IStateRegionInfo> States { get; set; }
        [DataMember] public List<IReferralSourceInfo> ReferralSources { get; set; }
    }
}
