using System;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.NcMachine;

namespace MiviNor.DataContracts.NcMachine
{
    /// <summary>
    /// The KnownType lets the interface-typed LockInfo deserialize as LockInfo.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.NcMachine")]
    [KnownType(typeof(LockInfo))]
    public class UserNcMachine : DatabaseObject, IUserNcMachine
    {
        [DataMember]
        public string NcMachineName { get; set; }    // For Client side, this will be included in DisplayName to determine whether the user has provided a No-name

        [DataMember]
        public Int32? ImageId { get; set; }

        [DataMember]
        public String CompatibilityVersion { get; set; }

        /// <summary>
        /// Nullable booleans keep unset apart from false, for this flag and IsOwnedByCurrentUser.
        /// </summary>
        [DataMember]
        public Boolean? IsShared { get; set; }  // By default, false during the creation process.
        [DataMember]
        public ILockInfo LockInfo { get; set; }
        [DataMember]

        public Boolean? IsOwnedByCurrentUser { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Non-nullable, so an unset date arrives as DateTime.MinValue, not null; the same holds
        /// for DateModified.
        /// </summary>
        [DataMember]
        public DateTime DateCreated { get; set; }

        [DataMember]
        public string ModifiedBy { get; set; }

        [DataMember]
        public DateTime DateModified { get; set; }
    }
}
