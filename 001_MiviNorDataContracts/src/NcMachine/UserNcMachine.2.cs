using System;

using System.Runtime.Serialization;

using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.NcMachine;

namespace MiviNor.DataContracts.NcMachine
{
    /// <summary>
    /// A user's machine record with sharing, lock and audit data.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.NcMachine")]
    [KnownType(typeof(LockInfo))]
    public class UserNcMachine : DatabaseObject, IUserNcMachine
    {
        [DataMember] public string NcMachineName { get; set; }
        [DataMember] public int? ImageId { get; set; }
        [DataMember] public string CompatibilityVersion { get; set; }
        /// <summary>
        /// Nullable flags keep "not known" apart from false.
        /// </summary>
        [DataMember] public bool? IsShared { get; set; }
        [DataMember] public ILockInfo LockInfo { get; set; }
        [DataMember] public bool? IsOwnedByCurrentUser { get; set; }
        [DataMember] public string CreatedBy { get; set; }
        /// <summary>
        /// Not nullable, so an unset date arrives as DateTime.MinValue.
        /// </summary>
        [DataMember] public DateTime DateCreated { get; set; }
        [DataMember] public string ModifiedBy { get; set; }
        [DataMember] public DateTime DateModified { get; set; }
    }
}
