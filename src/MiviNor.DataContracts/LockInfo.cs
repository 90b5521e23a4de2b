/*
 * Records who holds a lock and whether that holder is the current session. KnownType lets LockedBy
 * carry WorkgroupMemberInfo.
 */
using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(WorkgroupMemberInfo))]
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class LockInfo : ILockInfo
    {
        [DataMember]
        public IWorkgroupMemberInfo LockedBy { get; set; }

        /// <summary>
        /// Nullable, so the answer may be left unset.
        /// </summary>
        [DataMember]
        public bool? IsLockedByCurrentSession { get; set; }
    }
}
