/*
 * Holds user search input as independently settable, serialized members: contact and address
 * strings, an optional industry id, and two flags, GetOverviewInfo and GetAllValidEmailsOnly, that
 * travel with the criteria.
 */
#region

using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

#endregion

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = Ns.MiviNorDataContracts)]
    public class SearchUser : ISearchUser
    {
        #region Properties

        /// <summary>
        /// None of the string criteria is checked, trimmed or required here, so any may be null.
        /// </summary>
        [DataMember]
        public string UserEmail { get; set; }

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

        /// <summary>
        /// Nullable, so leaving the industry unset is distinct from every industry id value.
        /// </summary>
        [DataMember]
        public short? IndustryId { get; set; }

        [DataMember]
        public bool GetOverviewInfo { get; set; }

        [DataMember]
        public bool GetAllValidEmailsOnly { get; set; }

        #endregion
    }
}
