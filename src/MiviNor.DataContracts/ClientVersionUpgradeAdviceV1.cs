/*
 * Pairs the client's current version status with an advised one. KnownType lets both
 * interface-typed members carry ClientVersionStatusV1.
 */
using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(ClientVersionStatusV1))]
    public class ClientVersionUpgradeAdviceV1 : IClientVersionUpgradeAdviceV1
    {
        [DataMember]
        public IClientVersionStatusV1 Current { get; set; }

        [DataMember]
        public IClientVersionStatusV1 Advised { get; set; }

        /// <summary>
        /// Stored as a short, which caps the value at 32767 days.
        /// </summary>
        [DataMember]
        public short DaysInAdvanceToStartWarningAboutExpire { get; set; }
    }
}
