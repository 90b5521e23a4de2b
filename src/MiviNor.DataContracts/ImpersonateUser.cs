using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Asks the server to start a session as the user with EmailAddress, authorised by the
    /// requester's own password.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ImpersonateUser
    {
        [DataMember]
        public QueryContextFields QueryContext { get; set; }

        [DataMember]
        public string EmailAddress { get; set; }

        [DataMember]
        public string RequesterPassword { get; set; }

        [DataMember]
        public List<Brand> SessionBrands { get; set; }
    }
}
