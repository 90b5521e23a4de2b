using System.Runtime.Serialization;

namespace MiviNor.DataContracts.UserAdmin
{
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
    
    /// <summary>
    /// The value is null when no industry is recorded. OtherIndustry may then hold free text
    /// instead.
    /// </summary>
    [DataMember]
    public short? IndustryId { get; set; }

    [DataMember]
    public string OtherIndustry { get; set; }

    /// <summary>
    /// This nests the full overview inside each search hit, which can make a result page large.
    /// </summary>
    [DataMember]
    public UserAdminDataOverviewInfo OverviewInfo { get; set; }

    [DataMember]
    public int JobCount { get; set; }
  }
}
