/*
 * Carries a target user's email and the new password to assign, as a settable data contract with
 * both members serialized.
 */
#region

using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

#endregion

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = Ns.MiviNorDataContracts)]
    public class PasswordChangeOtherUser : IPasswordChangeOtherUser
    {
        #region Properties

        [DataMember]
        public string UserEmail { get; set; }

        [DataMember]
        public string NewPassword { get; set; }

        #endregion
    }
}
