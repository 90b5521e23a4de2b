/*
 * Holds one session's id, user, version information, profile options, impersonation flag, brand
 * list and consent flag, set once in the constructor. The lookup methods read the profile options
 * and return new sorted lists, or null when the options or the requested collection are missing.
 */
namespace MiviNor.Data
{
  using Interface;
  using DataContractsInterface;
  using System.Collections.Generic;
  using System.Linq;
  using DataContractsInterface.User;
  using Enumerations.Enum;

  public class SessionInfo : ISessionInfo
  {
    public string SessionId { get; private set; }
    public IUser User { get; private set; }
    public IVersionInformation VersionInformation { get; private set; }
    public IUserProfileOptions UserProfileOptions { get; private set; }
    public bool IsSessionImpersonated { get; }
    public List<Brand> SessionBrands { get; }
    public bool IsGdprConsentRequired { get; }
    /// <summary>
    /// Only the first three arguments are required; without profile options every lookup returns
    /// null, and SessionBrands stays null unless brands are passed.
    /// </summary>
    public SessionInfo(string sessionId, IUser user, IVersionInformation versionInformation, IUserProfileOptions userProfileOptions = null, bool isSessionImpersonated = false, List<Brand> serverSupportedBrands = null, bool isGdprConsentRequired = false)
    {
      User = user;
      SessionId = sessionId;
      VersionInformation = versionInformation;
      UserProfileOptions = userProfileOptions;
      IsSessionImpersonated = isSessionImpersonated;
      SessionBrands = serverSupportedBrands;
      IsGdprConsentRequired = isGdprConsentRequired;
    }

    public List<IStateRegionInfo> GetStates(ICountryInfo countryInfo)
    {
      List<IStateRegionInfo> res = null;

      // A null country gives null, not an empty list.
      if (null == countryInfo) return null;

      if (null != UserProfileOptions && null != UserProfileOptions.States)
      {
        // Options with no matching state give an empty list, unlike the null returned when options
        // or States are missing.
        res = UserProfileOptions.States.Where(x => x.CountryId == countryInfo.Id).OrderBy(x => x.Name).ToList();
      }

      return res;
    }

    public List<ICountryInfo> GetCountries()
    {
      if (null != UserProfileOptions && null != UserProfileOptions.Countries)
      {
        return UserProfileOptions.Countries.OrderBy(x => x.Name).ToList();
      }
      return null;
    }

    public List<IIndustryInfo> GetIndustries()
    {
      if (null != UserProfileOptions && null != UserProfileOptions.Industries)
      {
        // Industries sort by Sequence, while countries and states sort by Name.
        return UserProfileOptions.Industries.OrderBy(x => x.Sequence).ToList();
      }
      return null;
  }

  }
}
