using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Identity of the caller as exchanged with the service.
    /// </summary>
    [DataContract(Namespace = @"MiviNor.DataContracts")]
    public class MiviNorUser : IMiviNorUser
    {
        [DataMember]
        public bool IsAnonymous { get; set; }
        /// <summary>
        /// The data contract does not tie this value to IsAnonymous.
        /// </summary>
        [DataMember]
        public long UserId { get; set; }
        [DataMember]
        public string LogonName { get; set; }
        [DataMember]
        public string DisplayName { get; set; }
    }
}
