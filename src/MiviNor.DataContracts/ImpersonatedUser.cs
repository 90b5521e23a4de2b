using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Both members are interface-typed, so their concrete classes are known types.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(BeginWebSessionResponse))]
    [KnownType(typeof(AuthenticatedUser))]
    public class ImpersonatedUser : IImpersonatedUser
    {
        [DataMember]
        public IBeginWebSessionResponse NewSession { get; set; }

        [DataMember]
        public IAuthenticatedUser AuthenticatedUser { get; set; }
    }
}
