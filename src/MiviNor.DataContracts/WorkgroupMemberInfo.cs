/*
 * Describes one workgroup member by user id, display name and email address, with a
 * WorkgroupUserStatus.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.User;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class WorkgroupMemberInfo : IWorkgroupMemberInfo
    {
        [DataMember]
        public long UserId { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public string EmailAddress { get; set; }

        /// <summary>
        /// Only this short is serialized. The Status property casts to and from it without checking
        /// the value.
        /// </summary>
        [DataMember]
        private short _status;

        public WorkgroupUserStatus Status
        {
            get { return (WorkgroupUserStatus)_status; }
            set { _status = (short)value; }
        }
    }
}
