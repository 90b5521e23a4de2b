/*
 * Read-only view of an established session: its id, user, brands, version data, consent and
 * impersonation flags, plus lookup lists for profile forms.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Interface
{
    public interface ISessionInfo
    {
        string SessionId { get; }
        bool IsGdprConsentRequired { get; }
        bool IsSessionImpersonated { get; }
        List<Brand> SessionBrands { get; }
        IUser User { get; }
        IVersionInformation VersionInformation { get; }
        IUserProfileOptions UserProfileOptions { get; }
        List<ICountryInfo> GetCountries();
        List<IIndustryInfo> GetIndustries();
        /// <summary>
        /// Takes a country obtained from GetCountries and returns that country's states or regions.
        /// </summary>
        List<IStateRegionInfo> GetStates(ICountryInfo countryInfo);
    }
}
