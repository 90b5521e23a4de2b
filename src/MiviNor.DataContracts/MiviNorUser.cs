/*
 * Identifies a user by numeric id, logon name and display name, with an IsAnonymous flag for users
 * who are anonymous.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.DataContractsInterface;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class MiviNorUser : IMiviNorUser
    {
        #region IMiviNorUser members

        [DataMember]
        public bool IsAnonymous { get; set; }

        [DataMember]
        public long UserId { get; set; }

        [DataMember]
        public string LogonName { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        #endregion IMiviNorUser members
    }
}
